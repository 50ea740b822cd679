/*
 * Performs setup steps driven by a shared BootstrapperApplicationModel: each public method is a
 * thin wrapper over a private worker that reads product, version, folder and company settings from
 * that model and logs through it. Two workers build the same per-version folder under ProgramData
 * from the product and version strings. One writes an Appinit.path file listing the chosen data
 * folders there, and the other deletes a first-run UI config file from it. The rest delete a
 * ConnectPortal folder under the install path and grant the built-in Users group rights on a
 * machine registry key and on a ProgramData folder. The methods share no state but the model and
 * need no particular call order.
 */
using GALRALIX.CADCAM.Setup.Enums;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;
using System;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;

namespace GALRALIX.CADCAM.Setup.Models
{
    public class ResultModel
    {
        /// <summary>
        /// Resolves the model from the service locator, so every worker here reads the values the
        /// rest of the setup has stored in the registered instance.
        /// </summary>
        public ResultModel()
        {
            baModel = ServiceLocator.Current.GetInstance<BootstrapperApplicationModel>();
        }

        private BootstrapperApplicationModel baModel { get; set; }
        private bool backupConfigPresent { get; set; }


        public void CreateAppInitFile()
        {
            createAppinitFile();
        }
        public void CleanupConnectPortalFolder()
        {
            // Only these three products get the folder removed; any other product value reaches
            // default and nothing is done or logged.
            switch (baModel.Product)
            {
                case Products.Connect:
                case Products.inLab:
                case Products.inLabCAM:
                    baModel.LogMessage("Cleaning ConnectPortal Folder");
                    cleanConnectPortalFolder();
                    break;
                default:
                    break;
            }
        }
        public void SetupDefaultRegkey()
        {
            setupDefaultRegkey();
        }
        public void SetupProgramdataFolderPermission()
        {
            setupProgramdataFolderPermission();
        }
        public void ResetFirstTimeSetupDialog()
        {
            resetFirstTimeSetupDialog();
        }


        /// <summary>
        /// Deletes InstallPath\Bin\ConnectPortal with all its contents. On an IOException it pauses
        /// 1 ms and tries once more. That retry has no handler, so its exception reaches the
        /// caller, as does any non-IO exception from the first attempt.
        /// </summary>
        private void cleanConnectPortalFolder()
        {
            string connectPortalPathString = Path.Combine(baModel.InstallPath, "Bin", "ConnectPortal");
            var connectPortalPath = new DirectoryInfo(connectPortalPathString);
            if (connectPortalPath.Exists)
            {
                try
                {
                    DirectoryInfo di = new DirectoryInfo(connectPortalPathString);
                    if (di.Exists)
                    {
                        di.Delete(true);
                    }
                }
                catch (IOException)
                {
                    Thread.Sleep(1);
                    DirectoryInfo di = new DirectoryInfo(connectPortalPathString);
                    if (di.Exists)
                    {
                        di.Delete(true);
                    }
                }
            }
            else
            {
                baModel.LogMessage("No ConnectPortal Folder present.");
            }
        }
        private void createAppinitFile()
        {
            // With all four folder settings empty there is nothing to write, so neither the folder
            // nor the file is created.
            if (string.IsNullOrEmpty(baModel.DataFolderPath) &&
                string.IsNullOrEmpty(baModel.CamDataFolderPath) &&
                string.IsNullOrEmpty(baModel.CamArchiveFolderPath) &&
                string.IsNullOrEmpty(baModel.CommonDataFolderPath))
            {
                return;
            }

            // build programdata path

            string productFolderName = string.Empty;

            // Maps the product to its ProgramData folder name. An unmapped product leaves the name
            // empty and the check below ends the method. The same mapping in
            // resetFirstTimeSetupDialog has to stay in step with this one, or the two methods
            // address different folders.
            switch (baModel.Product)
            {
                case Products.CEREC:
                    productFolderName = "CERECWin10";
                    break;
                case Products.CERECOrtho:
                    productFolderName = "CEREC OrthoWin10";
                    break;
                case Products.Connect:
                    productFolderName = "ConnectWin10";
                    break;
                case Products.inLab:
                    productFolderName = "inLabWin10";
                    break;
                case Products.inLabCAM:
                    productFolderName = "inLab CAMWin10";
                    break;
            }

            if (string.IsNullOrWhiteSpace(productFolderName))
            {
                // No productFolderName so we stop here
                return;
            }

            // Example: major 5, minor 2 and service pack 1 give "5.2.1", so the path ends in the
            // product folder name followed by 5.2.1.
            string versionFolderName = $"{baModel.MajorVersionString}.{baModel.MinorVersionString}.{baModel.ServicePackVersionString}";
            string programdataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                baModel.Company,
                baModel.DevisionDirectoryName,
                productFolderName,
                versionFolderName);

            try
            {
                // CreateDirectory also creates missing parent folders and does nothing if the
                // folder exists; a failure is logged and no file is written.
                Directory.CreateDirectory(programdataPath);
            }
            catch (Exception ex)
            {
                baModel.LogMessage(LogLevel.Error, $"Error while creating appinit folder!");
                baModel.LogMessage(LogLevel.Error, ex.Message);
                return;
            }

            string filePath;
            FileInfo fi;
            filePath = Path.Combine(programdataPath, "Appinit.path");

            fi = new FileInfo(filePath);
            // The old file is deleted first so that the append-mode writer below starts from an
            // empty file instead of adding a second section. This Delete sits outside the try, so
            // its failure reaches the caller.
            if (fi.Exists)
            {
                fi.Delete();
            }
            try
            {
                // Encoding.Unicode writes UTF-16 little-endian with a byte-order mark. The content
                // is a [Setup] header, then one Key=path line per non-empty setting in the order
                // DataFolder, CamDataFolder, CommonDataFolder, CamArchiveFolder; with only the
                // data folder set, the file has two lines.
                using (StreamWriter sw = new StreamWriter(filePath, true, System.Text.Encoding.Unicode))
                {
                    string line = "[Setup]";
                    sw.WriteLine(line);

                    if (!string.IsNullOrEmpty(baModel.DataFolderPath))
                    {
                        line = $"DataFolder={baModel.DataFolderPath}";
                        sw.WriteLine(line);
                    }

                    if (!string.IsNullOrEmpty(baModel.CamDataFolderPath))
                    {
                        line = $"CamDataFolder={baModel.CamDataFolderPath}";
                        sw.WriteLine(line);
                    }

                    if (!string.IsNullOrEmpty(baModel.CommonDataFolderPath))
                    {
                        line = $"CommonDataFolder={baModel.CommonDataFolderPath}";
                        sw.WriteLine(line);
                    }

                    if (!string.IsNullOrEmpty(baModel.CamArchiveFolderPath))
                    {
                        line = $"CamArchiveFolder={baModel.CamArchiveFolderPath}";
                        sw.WriteLine(line);
                    }
                }
            }
            catch (Exception ex)
            {
                baModel.LogMessage(LogLevel.Error, $"Error while creating appinit.path file!");
                baModel.LogMessage(LogLevel.Error, ex.Message);
            }
        }

        private void setupDefaultRegkey()
        {
            PrincipalContext ctx = new PrincipalContext(ContextType.Machine);

            // Add rights to the BuiltInUsers
            var bu =
                new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null)
                    .Translate(typeof(NTAccount)) as NTAccount;

            var security = new RegistrySecurity();
            // Using this instead of the "Everyone" string means we work on nonEnglish systems.
            security.AddAccessRule(new RegistryAccessRule(bu.ToString(), RegistryRights.FullControl,
                InheritanceFlags.ContainerInherit, PropagationFlags.None, AccessControlType.Allow));
            try
            {
                // Uses the 64-bit registry view even from a 32-bit process. If the key is missing,
                // OpenSubKey returns null and the call on it throws, which the general catch below
                // handles by creating the key.
                RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey("Software\\Evvovik Dental Systems\\CADCAM", true).SetAccessControl(security);
                baModel.LogMessage("HKLM Default Key rights updated!");
            }
            catch (UnauthorizedAccessException)
            {
                // Without enough rights the method only logs and stops; it does not try to create
                // the key.
                baModel.LogMessage("HKLM Default Key Access denied. Not enough rights!");
                return;
            }
            catch (Exception)
            {
                // CreateSubKey opens the key if it exists or creates it along with its parent
                // keys. This call has no handler, so its failure reaches the caller.
                RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).CreateSubKey("Software\\Evvovik Dental Systems\\CADCAM", RegistryKeyPermissionCheck.ReadWriteSubTree).SetAccessControl(security);
                baModel.LogMessage("HKLM Default Key with added rights created!");
            }
        }
        private void setupProgramdataFolderPermission()
        {
            // CreateDirectory returns the folder whether or not it already existed, so the ACL
            // step always has a target.
            DirectoryInfo dInfo = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Valtara Evvovik"));

            // Add rights to the BuiltInUsers
            var dInfoAcl = dInfo.GetAccessControl();
            var bu = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);

            // Grants Modify to Users for subfolders and files. InheritOnly keeps the rule off the
            // folder itself, so it applies only to items inside it. The rule is added to the ACL
            // read above, so existing entries are kept.
            dInfoAcl.AddAccessRule(new FileSystemAccessRule(bu, FileSystemRights.Modify,
                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly,
                AccessControlType.Allow));
            try
            {
                dInfo.SetAccessControl(dInfoAcl);
            }
            catch (UnauthorizedAccessException)
            {
                baModel.LogMessage("Folder AccessControl Access denied. Not enough rights!");
                return;
            }
            catch (Exception ex)
            {
                // Other failures are only logged, and the method ends without rethrowing.
                baModel.LogMessage($"Exception while setting folder acl: {ex}");
            }
        }
        /// <summary>
        /// Deletes the installation UI config for the current revision from the GUI subfolder of
        /// the per-version folder that createAppinitFile also uses, for example
        /// 5.2.1\GUI\config.&lt;revision&gt;.Installation.ui.json. A missing file is skipped
        /// without logging, and a failed delete reaches the caller.
        /// </summary>
        private void resetFirstTimeSetupDialog()
        {
            string productFolderName = string.Empty;

            switch (baModel.Product)
            {
                case Products.CEREC:
                    productFolderName = "CERECWin10";
                    break;
                case Products.CERECOrtho:
                    productFolderName = "CEREC OrthoWin10";
                    break;
                case Products.Connect:
                    productFolderName = "ConnectWin10";
                    break;
                case Products.inLab:
                    productFolderName = "inLabWin10";
                    break;
                case Products.inLabCAM:
                    productFolderName = "inLab CAMWin10";
                    break;
            }

            if (string.IsNullOrWhiteSpace(productFolderName))
            {
                // No productFolderName so we stop here
                return;
            }

            string versionFolderName = $"{baModel.MajorVersionString}.{baModel.MinorVersionString}.{baModel.ServicePackVersionString}";

            FileInfo configFile = new FileInfo(Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                baModel.Company,
                baModel.DevisionDirectoryName,
                productFolderName,
                versionFolderName,
                "GUI",
                $"config.{baModel.RevisionString}.Installation.ui.json"));

            if (configFile.Exists)
            {
                configFile.Delete();
                baModel.LogMessage("FirstTimeSetup Dialog resetted!");
            }

        }
    }
}
