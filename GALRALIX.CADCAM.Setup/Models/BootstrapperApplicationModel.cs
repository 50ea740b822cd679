using GALRALIX.CADCAM.Setup.Analytics;
using GALRALIX.CADCAM.Setup.Analytics.Data;
using GALRALIX.CADCAM.Setup.Enums;
using GALRALIX.CADCAM.Setup.Models;
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Xml.Linq;

namespace GALRALIX.CADCAM.Setup.Models
{
    /// <summary>
    /// Central state for the custom Burn bootstrapper UI. The constructor reads bundle variables,
    /// runs the hardware and install checks, loads package data and then starts Detect, so the Burn
    /// engine must already be up when it is built.
    /// </summary>
    class BootstrapperApplicationModel
    {
        #region public Properties

        /// <summary>
        /// Public property for the CustomBA instance.
        /// </summary>
        public CustomBA BA { get; private set; }
                
        /// <summary>
        /// Public property for the Bundle Engine instance.
        /// </summary>
        public Engine BaEngine { get; private set; }

        /// <summary>
        /// Public property for the Burn command line params.
        /// </summary>
        public Command BaCommand { get; private set; }

        /// <summary>
        /// Public property for the setup run mode: Install, Uninstall, Modify, Repair.
        /// </summary>
        public LaunchAction BaRunMode => BaCommand.Action;
        
        /// <summary>
        /// Public property for the GUI  mode: None, Minimal, Passive, Flush.
        /// </summary>
        public Display BaDisplayMode => BaCommand.Display;

        /// <summary>
        /// Public property for the application setup UI.
        /// </summary>
        public Products Product { get; set; } = Products.unknown;

        /// <summary>
        /// Public property for the id of the current setup session.
        /// </summary>
        public Guid SessionID { get; set; } = Guid.NewGuid();

        /// <summary>
        /// Public property indicating that the GPU was validated.
        /// </summary>
        public bool GpuValidated { get; set; } = true;

        /// <summary>
        /// Public property indicating that the GPU driver was validated.
        /// </summary>
        public bool GpuDriverValidated { get; set; } = true;

        /// <summary>
        /// Public property for the company name.
        /// </summary>
        public string Company { get; set; } = string.Empty;

        /// <summary>
        /// Public property for the devision name.
        /// </summary>
        public string Devision { get; set; } = string.Empty;

        /// <summary>
        /// Public property for the devision directory name.
        /// </summary>
        public string DevisionDirectoryName { get; set; } = string.Empty;

        /// <summary>
        /// Public property giving access to the InstallType.
        /// </summary>
        public ACType ACType { get; set; }

        /// <summary>
        /// Public property for the bundle packages information.
        /// </summary>
        public List<PackageModel> Packages { get; private set; }
        
        /// <summary>
        /// Public property for the already installed bundle version.
        /// </summary>
        public Version InstalledBundleVersion { get; private set; }

        /// <summary>
        /// Public property holding all setup analytics data to be logged.
        /// </summary>
        public SetupAnalytics Analytics { get; private set; }

        /// <summary>
        /// Public property for returning our results to the Bundle Engine.
        /// </summary>
        public int FinalResult { get; set; }

        /// <summary>
        /// Public property to indicate whether the system is an AC2 system.
        /// </summary>
        public bool IsAC2System { get; set; }

        /// <summary>
        /// Public property to indicate whether the bundle is running elevated.
        /// </summary>
        public bool IsElevated { get; set; }

        /// <summary>
        /// Public property returning if a reboot is needed after the install.
        /// </summary>
        public bool IsRebootNeeded { get; set; }

        /// <summary>
        /// Public property to decide if the setup is a beta setup.
        /// </summary>
        public bool IsBetaSetup { get; set; }

        /// <summary>
        /// Public property to decide if the setup is a re/modifcation.
        /// </summary>
        public bool IsReinstall { get; set; }

        /// <summary>
        /// Public property to check if the setup is a upgrade.
        /// </summary>
        public bool IsUpgrade { get; set; }

        /// <summary>
        /// Public property to check if the setup is a downgrade.
        /// </summary>
        public bool IsDowngrade { get; set; }

        /// <summary>
        /// Public property to check if the setup is an update.
        /// </summary>
        public bool IsUpdate { get; set; }

        /// <summary>
        /// Public property to indicate whether matpack-setup is running.
        /// </summary>
        public bool IsMaterialpack { get; set; }

        /// <summary>
        /// Public property to indicate whether progress is reported.
        /// </summary>
        public bool ReportProgress { get; set; }
        
        /// <summary>
        /// Public property to indicate whether a rollback file must be created.
        /// </summary>
        public bool CreateRollbackData { get; set; }

        /// <summary>
        /// Public property to indicate whether a rollback configration is present.
        /// </summary>
        public bool OldConfigDataAvailable { get; set; }

        /// <summary>
        /// Public property to check if the BA already detect what packages are already installed.
        /// </summary>
        public bool DetectFinished { get; set; }

        /// <summary>
        /// Public property to check if the bundle is used as base installer,
        /// </summary>
        public bool NoBaseVersion { get; set; }

        /// <summary>
        /// Public property to indicate whether the ACType detection denied.
        /// </summary>
        public bool ACTypeDenied { get; set; }

        /// <summary>
        /// Public property to indicate whether the application is running.
        /// </summary>
        public bool ApplicationRunning { get; set; }

        /// <summary>
        /// Public property indicating that the setup was cancelled.
        /// </summary>
        public bool Cancelled { get; set; }

        /// <summary>
        /// Public property indicating that the .logs folder should be deleted.
        /// </summary>
        public bool DeleteLogsFolder { get; set; }

        /// <summary>
        /// Public property giving access to the original source folder of the bundle.
        /// </summary>
        public string BundleOriginalSourceFolder { get; private set; }

        /// <summary>
        /// Public property giving access to the Wix attrib Bundle.Id.
        /// </summary>
        public string BundleProductCode { get; private set; }
        
        /// <summary>
        /// Public property giving access to the Wix attrib Bundle.UpgradeCode.
        /// </summary>
        public string BundleUpgradeCode { get; private set; }

        /// <summary>
        /// Public property giving access to the Wix attrib Bundle.DisplayName.
        /// </summary>
        public string BundleDisplayName { get; private set; }
        
        /// <summary>
        /// Public property giving access to the Wix attrib Bundle.Tag.
        /// </summary>
        public string BundleTag { get; private set; }

        /// <summary>
        /// Public property for the package version e.g,. 5.0.0.0
        /// </summary>
        public string ApplicationVersionString { get; set; } = string.Empty;

        /// <summary>
        /// Public property for the package major version number
        /// </summary>
        public string MajorVersionString { get; set; } = string.Empty;

        /// <summary>
        /// Public property for the package minor version number
        /// </summary>
        public string MinorVersionString { get; set; } = string.Empty;

        /// <summary>
        /// Public property for the package service pack version number
        /// </summary>
        public string ServicePackVersionString { get; set; } = string.Empty;

        /// <summary>
        /// Public property for the package revision number
        /// </summary>
        public string RevisionString { get; set; } = string.Empty;

        /// <summary>
        /// Public property for the program files folder path.
        /// </summary>
        public string ProgramFilesFolderPath { get; set; } = string.Empty;

        /// <summary>
        /// Public property for the install root path.
        /// </summary>
        public string InstallRootPath { get; set; } = string.Empty;

        /// <summary>
        /// Public property for the install path.
        /// </summary>
        public string InstallPath { get; set; } = string.Empty;

        /// <summary>
        /// Public property for the data folder path.
        /// </summary>
        public string DataFolderPath { get; set; } = string.Empty;

        /// <summary>
        /// Public property for the CAM data folder path.
        /// </summary>
        public string CamDataFolderPath { get; set; } = string.Empty;

        /// <summary>
        /// Public property for the CAM archive folder path.
        /// </summary>
        public string CamArchiveFolderPath { get; set; } = string.Empty;

        /// <summary>
        /// Public property for the common data folder path.
        /// </summary>
        public string CommonDataFolderPath { get; set; } = string.Empty;

        /// <summary>
        /// Public property for the setup registry base key.
        /// </summary>
        public string SetupBaseKey { get; set; } = string.Empty;

        /// <summary>
        /// Public property for the setup language.
        /// </summary>
        public string SetupLanguage { get; set; } = string.Empty;

        /// <summary>
        /// Public property for the folder the setup is started from.
        /// </summary>
        public string SetupSourceFolder { get; set; } = string.Empty;

        /// <summary>
        /// Public property for an error text.
        /// </summary>
        public string ErrorText { get; set; } = string.Empty;

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Sets the WindowHandle used by the Bundle Engine.
        /// </summary>
        /// <param name="view">WPF Window</param>
        public void SetWindowHandle(Window view)
        {
            // EnsureHandle creates the native window handle even before the window is shown, so
            // Apply always gets a real owner handle and not IntPtr.Zero.
            hwnd = new WindowInteropHelper(view).EnsureHandle();
        }

        /// <summary>
        /// Evaluates the installations state.
        /// </summary>
        public void PlanAction()
        {
            // Only one plan runs per call. Each plan method adds its own handlers, so calling this
            // twice would add them twice.
            switch (BaRunMode)
            {
                // the install action
                case LaunchAction.Install:
                    // Order gives the priority. An upgrade wins over reinstall, update and
                    // material pack, so a material pack bundle that also finds a major upgrade is
                    // planned as an upgrade.
                    if (IsUpgrade) { planMajorUpgrade(); }
                    else if (IsReinstall) { planRepair(); }
                    else if (IsUpdate) { planUpdate(); }
                    else if (IsMaterialpack) { planMatpack(); }
                    else { planInstall(); }
                    break;

                // the un-install action
                case LaunchAction.Uninstall:
                    planUninstall();
                    break;

                // the modify action
                case LaunchAction.Modify:
                    // Modify plans nothing, so the engine is never asked to Plan or Apply for this
                    // action.
                    break;

                // the repair action
                case LaunchAction.Repair:
                    planRepair();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Initializes the Analytics component.
        /// </summary>
        public void InitAnalytics()
        {
            //Register SimpleIoc-containter in class SetupAnalytics using type SetupAnalytics. 
            SimpleIoc.Default.Register<SetupAnalytics>();

            //Get instance of created object using Service Locator SimpleIoc.
            //GetInstance using T-type.
            Analytics = ServiceLocator.Current.GetInstance<SetupAnalytics>();

            // The session id has to be set before the stream opens, so that every entry logged
            // below carries it.
            Analytics.SessionId = SessionID;
            Analytics.TryOpenStream();

            // Log basic bundle data and progress.
            Analytics.Log(Product.ToString(), "CustomBA", "BundleInfo",
                new BundleInfoData(BundleOriginalSourceFolder, BundleProductCode, BundleUpgradeCode, BundleDisplayName, BundleTag, BaRunMode.ToString())
            );
        }

        /// <summary>
        /// Resolves and sets all WixBootstrapper user defined variables used.
        /// </summary>
        public void ResolvePathes()
        {
            // get the path for ProgramFilesx64 folder
            if (BA.Engine.StringVariables.Contains("ProgramFiles6432Folder"))
            {
                // When the variable is missing this stays empty, but the default install root
                // below still indexes the same variable directly.
                ProgramFilesFolderPath = BA.Engine.StringVariables["ProgramFiles6432Folder"];
            }

            // A location saved in the registry by an earlier install comes first. The defaults
            // below only fill what it left empty.
            checkInstallLocation();

            if (string.IsNullOrEmpty(InstallRootPath))
            {
                // Default root is "<ProgramFiles64>\<Company>", for example "C:\Program
                // Files\Company".
                InstallRootPath = Path.Combine(BA.Engine.StringVariables["ProgramFiles6432Folder"], BA.Engine.StringVariables["Company"]);
            }

            if (string.IsNullOrEmpty(InstallPath))
            {
                // Example: root "C:\Program Files\Company", division folder "Div", application
                // folder "App" gives "C:\Program Files\Company\Div\App".
                InstallPath = Path.Combine(InstallRootPath, DevisionDirectoryName, BA.Engine.StringVariables["ApplicationDirectory"]);

                // set first char to upper
                char[] cstr = InstallPath.ToCharArray();
                // Makes the drive letter upper case, for example "c:\..." becomes "C:\...". This
                // assumes the path is not empty.
                cstr[0] = char.ToUpper(cstr[0]);
                InstallPath = new string(cstr);

                // set final install folder
                BA.Engine.StringVariables["INSTALLFOLDER"] = InstallPath;
            }
        }

        /// <summary>
        /// Tries to get the setup language from the bundle variables. 
        /// </summary>
        public void CheckSetupLanguage()
        {
            if (BaEngine.StringVariables.Contains("SetupLanguage"))
            {
                SetupLanguage = BaEngine.StringVariables["SetupLanguage"];
                LogMessage($" Setting SetupLanguage = \"{SetupLanguage}\" from setup key.");
            }
        }

        /// <summary>
        /// Enables the dark theme for the inLab products. 
        /// </summary>
        public void ConfigureAutoUpdate()
        {
            // Despite the name, all this does is set the DARKTHEME bundle variable for the two
            // inLab products.
            if (Product == Products.inLab || Product == Products.inLabCAM)
            {
                BaEngine.StringVariables["DARKTHEME"] = "true";
            }
        }

        /// <summary>
        /// To avoid possible issues with corrupt application configs they are cleared.
        /// </summary>
        public void ClearExeConfigs()
        {
            // Only a reinstall of the main product clears configs. Material pack bundles share the
            // folder and must leave them alone.
            if (IsReinstall && !IsMaterialpack)
            {
                string binFolder = Path.Combine(InstallPath, "bin");
                DirectoryInfo bin = new DirectoryInfo(binFolder);

                if (bin.Exists)
                {
                    // The pattern only matches the top level of bin. Config files in subfolders
                    // are kept.
                    string[] configs = Directory.GetFiles(binFolder, $"*.exe.config");
                    if (configs.Length > 0)
                    {
                        LogMessage($" Clearing *.exe.config files.");
                        foreach (string cfg in configs)
                        {
                            FileInfo config = new FileInfo(cfg);
                            // Checked again because a file can vanish between the listing and the
                            // delete. Deleting a read-only file still throws.
                            if (config.Exists)
                            {
                                config.Delete();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes "i{time stamp}: {logMessage}" using the Bundle Engine.
        /// </summary>
        /// <param name="logMessage">The massage to be logged</param>
        /// <remarks>Loglevel is fixed to Standard.</remarks>
        public void LogMessage(string logMessage)
        {
            // Same as the overload below with the level fixed to Standard.
            BaEngine.Log(LogLevel.Standard, logMessage);
        }

        /// <summary>
        /// Writes "i{time stamp}: {message}" using the BA engines default logging method.
        /// </summary>
        /// <param name="logLevel">The logLevel of the message</param>
        /// <param name="logMessage">The massage to be logged</param>
        public void LogMessage(LogLevel logLevel, string logMessage)
        {
            BaEngine.Log(logLevel, logMessage);
        }

        #endregion Public Methods

        #region Private Fields

        /// <summary>
        /// Window handel for passing to the engine
        /// </summary>
        private IntPtr hwnd { get; set; } = IntPtr.Zero;

        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// Create a instance of the model class.
        /// </summary>
        /// <param name="bootstrapperApplication">CustomBA instance created by the Bundle Engine.</param>
        public BootstrapperApplicationModel(CustomBA bootstrapperApplication)
        {
            // initVariables
            BA = bootstrapperApplication;
            // Shortcuts are kept so later code need not go through BA every time.
            BaEngine = BA.Engine;
            BaCommand = BA.Command;

            // Check if the bundle was startet using an elevated thread.
            if (BA.Engine.NumericVariables["WixBundleElevated"] == 1)
            {
                LogMessage("Bundle is running elevated!");
                IsElevated = true;
            }

            // check if the setup key from furthermaster is available
            if (BaEngine.StringVariables.Contains("Company"))
            {
                Company = BaEngine.StringVariables["Company"];
            }
            if (BaEngine.StringVariables.Contains("Devision"))
            {
                Devision = BaEngine.StringVariables["Devision"];
            }
            if (BaEngine.StringVariables.Contains("DevisionDirectory"))
            {
                DevisionDirectoryName = BaEngine.StringVariables["DevisionDirectory"];
            }

            // init the base key after taking common setup information from wxs file
            SetupBaseKey = $@"SOFTWARE\{Company}\{DevisionDirectoryName}\Setup";

            #region Application Version

            // parse app version into ints
            if (BaEngine.StringVariables.Contains("ApplicationVersion"))
            {
                ApplicationVersionString = BaEngine.StringVariables["ApplicationVersion"];
                if (!string.IsNullOrWhiteSpace(ApplicationVersionString))
                {
                    var versionList = ApplicationVersionString.Split('.');
                    int value;
                    // A part that is missing or not numeric leaves its string empty. The parsed int
                    // itself is never used.
                    if (Int32.TryParse(versionList[0], out value))
                    {
                        MajorVersionString = versionList[0];
                    }
                    if (versionList.Length > 1 && Int32.TryParse(versionList[1], out value))
                    {
                        MinorVersionString = versionList[1];
                    }
                    if (versionList.Length > 2 && Int32.TryParse(versionList[2], out value))
                    {
                        ServicePackVersionString = versionList[2];
                    }
                    if (versionList.Length > 3 && Int32.TryParse(versionList[3], out value))
                    {
                        RevisionString = versionList[3];
                    }
                }
            }

            #endregion Application Version


            // Detect re-install by checking if the bundle is installed.
            if (BA.Engine.NumericVariables["WixBundleInstalled"] == 1)
            {
                // but only if not in elevated uninstall mode
                if (BaCommand.Action != LaunchAction.Uninstall)
                {
                    // Uninstall is left out so that removing an installed bundle is not planned as
                    // a repair.
                    LogMessage("Reinstallation detected!");
                    IsReinstall = true;
                }
            }

            // with the BA local packege model we can check individual package states
            checkACType();

            // get the product info
            // set the product info
            BundleOriginalSourceFolder = BA.Engine.StringVariables["WixBundleOriginalSourceFolder"];

            DirectoryInfo sourceDir = new DirectoryInfo(BundleOriginalSourceFolder);
            // For a bundle started from a drive root, Parent is null, so the root is used instead.
            if (sourceDir.Parent == null)
            {
                SetupSourceFolder = sourceDir.Root.FullName;
            }
            else
            {
                SetupSourceFolder = sourceDir.Parent.FullName;
            }

            LogMessage(LogLevel.Debug, $"SetupSourceFolder = {SetupSourceFolder}");
            
            // Populate the elements of the model.
            populateModels();

            // Initialize the Bundle current state.
            detectCurrentState();
        }

        #endregion Constructor

        #region private Methods

        /// <summary>
        /// Check if the system use AC1 or AC2.
        /// </summary>
        private void checkACType()
        {
            // A missing ACReaderLib.dll or a failing export is caught here, so setup carries on
            // without a known AC type.
            try
            {
                uint actype = GetACTypeAPI();
                // The native codes 1 to 13 map to the enum members in order. Any other code leaves
                // ACType unchanged and logs nothing.
                switch (actype)
                {
                    case 1:
                        ACType = ACType.ACTypeFullBlue;
                        LogMessage("AC Type is Full Blue");
                        break;
                    case 2:
                        ACType = ACType.ACTypePPUBlue;
                        LogMessage("AC Type is PPU Blue");
                        break;
                    case 3:
                        ACType = ACType.ACTypeConnectBlue;
                        LogMessage("AC Type is Connect Blue");
                        break;
                    case 4:
                        ACType = ACType.ACTypeFullCCT;
                        LogMessage("AC Type is Full CCT");
                        break;
                    case 5:
                        ACType = ACType.ACTypePPUCCT;
                        LogMessage("AC Type is PPU CCT");
                        break;
                    case 6:
                        ACType = ACType.ACTypeConnectCCT;
                        LogMessage("AC Type is Connect CCT");
                        break;
                    case 7:
                        ACType = ACType.ACTypeOmnidockFullCCT;
                        LogMessage("AC Type is ACTypeOmnidock CCT");
                        break;
                    case 8:
                        ACType = ACType.ACTypeOmnidockConnectCCT;
                        LogMessage("AC Type is Omnidock Connect CCT");
                        break;
                    case 9:
                        ACType = ACType.ACTypeApolloDI;
                        LogMessage("AC Type is Apollo ELC");
                        break;
                    case 10:
                        ACType = ACType.ACIITypeFullCCT;
                        LogMessage("AC Type is AC2 Full CCT");
                        break;
                    case 11:
                        ACType = ACType.ACIITypeFullQCC;
                        LogMessage("AC Type is AC 2 Full QCC");
                        break;
                    case 12:
                        ACType = ACType.ACIITypeConnectCCT;
                        LogMessage("AC Type is AC2 Connect CCT");
                        break;
                    case 13:
                        ACType = ACType.ACIITypeConnectQCC;
                        LogMessage("AC Type is AC 2 Connect QCC");
                        break;
                }
            }
            catch (Exception)
            {
                LogMessage("Exception while trying to read ACType!");
            }
        }


        /// <summary>
        /// Retrieve the data from our custom xml file.
        /// </summary>
        private void populateModels()
        {
            // Burn writes this namespace into BootstrapperApplicationData.xml. Every element
            // lookup has to use it, or it finds nothing.
            XNamespace ns = "http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData";

            XElement bundleData = null;
            // The file is read from the folder this assembly was loaded from, which is where Burn
            // extracts the BA payload.
            using (StreamReader sr = new StreamReader(Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "BootstrapperApplicationData.xml")))
            {
                bundleData = XDocument.Parse(sr.ReadToEnd()).Element(ns + "BootstrapperApplicationData");
            }

            // Retrieve wix bundle attribute informations and add it to the model.
            BundleProductCode = bundleData.Element(ns + "WixBundleProperties").Attribute("Id").Value.ToUpper();
            // Codes are upper-cased so that comparisons do not depend on case.
            BundleUpgradeCode = bundleData.Element(ns + "WixBundleProperties").Attribute("UpgradeCode").Value.ToUpper();
            BundleDisplayName = bundleData.Element(ns + "WixBundleProperties").Attribute("DisplayName").Value;
            BundleTag = BA.Engine.StringVariables["WixBundleTag"];
            
            // Check burn-time commandline parameter instead of using attributes.
            if (BundleTag.Contains("Update"))
            {
                // The bundle type comes from its tag. A tag with both "Update" and "MatPack" sets
                // both flags.
                LogMessage("Running as update bundle!");
                IsUpdate = true;
                // Assumes no base version until Detect finds the specific related bundle, in
                // handleExistingBundleDetected.
                NoBaseVersion = true;
            }
            if (BundleTag.Contains("MatPack"))
            {
                LogMessage("Running as material pack bundle!");
                IsMaterialpack = true;
                NoBaseVersion = true;
            }

            // Retrieve WixPackageProperty items and add them to the res.
            Packages = new List<PackageModel>();
            // Only entries with a Package attribute become models. Missing codes turn into empty
            // strings.
            foreach (XElement pkg in bundleData.Descendants(ns + "WixPackageProperties").Where(pkg => pkg.Attribute("Package") != null))
            {
                // initialize values.
                string PackageID = string.Empty;
                string ProductCode = string.Empty;
                string UpgradeCode = string.Empty;

                // Fill values
                if (pkg.Attribute("Package") != null) { PackageID = pkg.Attribute("Package").Value; }
                if (pkg.Attribute("ProductCode") != null) { ProductCode = pkg.Attribute("ProductCode").Value; }
                if (pkg.Attribute("UpgradeCode") != null) { UpgradeCode = pkg.Attribute("UpgradeCode").Value; }

                PackageModel packageModel = new PackageModel(PackageID, ProductCode, UpgradeCode);

                // initilize the package states.
                packageModel.CurrentState = PackageState.Unknown;

                // Add the populated model to the list.
                Packages.Add(packageModel);
            }
        }

        private void checkInstallLocation()
        {
            // next check if this path is already set and valid from an earlier installation
            using (RegistryKey UninstallKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                if (UninstallKey != null)
                {
                    string appDir = BA.Engine.StringVariables["ApplicationDirectory"];
                    string subKeyName = SetupBaseKey + @"\" + appDir;

                    // The key is opened read-only under the 64-bit view, so a 32-bit process still
                    // reads the native hive.
                    using (RegistryKey productKey = UninstallKey.OpenSubKey(subKeyName, false))
                    {
                        if (productKey != null)
                        {
                            Object o = productKey.GetValue("ApplicationLocation");
                            if (o != null)
                            {
                                RegistryValueKind kind = productKey.GetValueKind("ApplicationLocation");
                                if (kind == RegistryValueKind.String)
                                {
                                    InstallPath = (string)productKey.GetValue("ApplicationLocation");
                                    // With the division folder in the path, the root is two levels
                                    // up: "C:\P\Company\Div\App" gives "C:\P\Company". Without it,
                                    // or with no division folder name, the root is one level up.
                                    if (!string.IsNullOrEmpty(DevisionDirectoryName) && InstallPath.Contains(DevisionDirectoryName))
                                    {
                                        DirectoryInfo di = new DirectoryInfo(InstallPath);
                                        DirectoryInfo parent = di.Parent.Parent;

                                        InstallRootPath = parent.FullName;
                                    }
                                    else
                                    {
                                        DirectoryInfo di = new DirectoryInfo(InstallPath);
                                        DirectoryInfo parent = di.Parent;

                                        InstallRootPath = parent.FullName;
                                    }
                                    LogMessage($" Setting InstallRootPath = \"{InstallRootPath}\" from setup key.");
                                    LogMessage($" Setting InstallPath = \"{InstallPath}\" from setup key.");

                                    // set final install folder
                                    BA.Engine.StringVariables["INSTALLFOLDER"] = InstallPath;
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Check the current state using the RelateBundle model package and 
        /// detect each given products.
        /// </summary>
        private void detectCurrentState()
        {
            // registering event handlers first
            BA.DetectRelatedBundle += handleExistingBundleDetected;
            // Handlers must be attached before Detect is called, or its early callbacks are
            // missed.
            BA.DetectPackageComplete += setPackageDetectedState;
            BA.DetectComplete += detectComplete;

            // start detection now
            BA.Engine.Detect();
        }

        /// <summary>
        /// handle already installed bundles and mark them for removal at a major upgrade.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void handleExistingBundleDetected(object sender, DetectRelatedBundleEventArgs args)
        {
            // handle previously installed instances of the bundle when doing a major upgrade .
            if (args.Operation == RelatedOperation.Downgrade)
            {
                LogMessage("Downgrade detected!");
                IsDowngrade = true;
                this.InstalledBundleVersion = args.Version;
            }
            if (args.Operation == RelatedOperation.MajorUpgrade)
            {
                LogMessage("Upgrade detected!");
                IsUpgrade = true;
            }
            // A Detect relation to this fixed product code means a base installation exists, which
            // clears the NoBaseVersion flag set from the tag.
            if (args.RelationType == RelationType.Detect && args.ProductCode == "{76937859-7689-4374-bc25-be27651136e8}")
            {
                NoBaseVersion = false;
            }
        }

        /// <summary>
        /// On each package detection we fill in the BootstrapperApplicaiton package model with data.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void setPackageDetectedState(object sender, DetectPackageCompleteEventArgs args)
        {
            string id = args.PackageId;
            PackageState state = args.State;

            // set the new package state using the instance method.
            Packages.Find(x => x.PackageID == id).CurrentState = state;
        }

        /// <summary>
        /// Signal that the initial detection is finished.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void detectComplete(object sender, DetectCompleteEventArgs args)
        {
            // de-registering event handlers once we are done with the detection.
            BA.DetectRelatedBundle -= handleExistingBundleDetected;
            // Detaching the handlers stops a later Detect from changing state twice.
            BA.DetectPackageComplete -= setPackageDetectedState;
            BA.DetectComplete -= detectComplete;

            // signaling that detection is done.
            DetectFinished = true;
        }

        /// <summary>
        /// Install routine to evaluate the package states for install actions and invokes the engines planning method.
        /// </summary>
        private void planInstall()
        {
            // registering event handlers first
            BA.PlanPackageBegin += setPackagePlannedState;
            BA.PlanComplete += planComplete;

            // call plan method.
            BA.Engine.Plan(LaunchAction.Install);
        }

        /// <summary>
        /// Uninstall routine to evaluate the package states for uninstall actions and invokes the engines planning method.
        /// </summary>
        private void planUninstall()
        {
            // registering event handlers first
            BA.PlanPackageBegin += setPackagePlannedState;
            BA.PlanComplete += planComplete;

            // call plan method.
            BA.Engine.Plan(LaunchAction.Uninstall);
        }

        /// <summary>
        /// Repair routine to evaluate the package states for repair actions and invokes the engines planning method.
        /// </summary>
        private void planRepair()
        {
            // registering event handlers first
            BA.PlanPackageBegin += setPackagePlannedState;
            BA.PlanComplete += planComplete;

            // call plan method.
            BA.Engine.Plan(LaunchAction.Repair);
        }

        /// <summary>
        /// Upgrded routine to evaluate the package states for install actions and invokes the engines planning method.
        /// </summary>
        private void planMajorUpgrade()
        {
            // registering event handlers first
            BA.PlanRelatedBundle += onPlanRelatedBundle;
            BA.PlanCompatiblePackage += onPlanCompatiblePackage;

            BA.PlanPackageBegin += setPackagePlannedState;
            BA.PlanComplete += planComplete;

            // call plan method.
            BA.Engine.Plan(LaunchAction.Install);
        }

        /// <summary>
        /// Update routine to evaluate the package states for install actions and invokes the engines planning method.
        /// </summary>
        private void planUpdate()
        {
            // registering event handlers first
            BA.PlanRelatedBundle += onPlanRelatedBundle;
            BA.PlanCompatiblePackage += onPlanCompatiblePackage;

            BA.PlanPackageBegin += setPackagePlannedState;
            BA.PlanComplete += planComplete;

            // call plan method.
            BA.Engine.Plan(LaunchAction.Install);
        }

        /// <summary>
        /// Materialpack routine to evaluate the package states for install actions and invokes the engines planning method.
        /// </summary>
        private void planMatpack()
        {
            // registering event handlers first
            BA.PlanRelatedBundle += onPlanRelatedBundle;
            BA.PlanCompatiblePackage += onPlanCompatiblePackage;

            BA.PlanPackageBegin += setPackagePlannedState;
            BA.PlanComplete += planComplete;

            // call plan method.
            BA.Engine.Plan(LaunchAction.Install);
        }

        /// <summary>
        /// Set the Bundles planned actions.
        /// </summary>
        private void setPackagePlannedState(object sender, PlanPackageBeginEventArgs args)
        {
            // map packages to the local package model
            string id = args.PackageId;
            // Packages not in the model keep the state Burn proposed.
            if (Packages.Exists(x => x.PackageID == id))
            {
                PackageModel package = Packages.FirstOrDefault(x => x.PackageID == id);

                switch (BaRunMode)
                {
                    case LaunchAction.Install:

                        // handle repair
                        if (IsReinstall)
                        {
                            // A reinstall repairs only packages whose id contains "Msi_x64". Every
                            // other package is left as it is.
                            if (package.PackageID.Contains("Msi_x64"))
                            {
                                package.RequestedState = RequestState.Repair;
                            }
                            else
                            {
                                package.RequestedState = RequestState.None;
                            }
                        }
                        else
                        {  //handle install
                            // States other than Absent and Present leave RequestedState at its
                            // default.
                            switch (package.CurrentState)
                            {
                                case PackageState.Absent:
                                    package.RequestedState = RequestState.Present;
                                    break;
                                case PackageState.Present:
                                    package.RequestedState = RequestState.None;
                                    break;

                                default: break;
                            }
                        }

                        break;
                    case LaunchAction.Uninstall:
                        // On uninstall only None and Absent are copied through. Other proposals
                        // are replaced by the model's default request.
                        switch (args.State)
                        {
                            case RequestState.None:

                                package.RequestedState = RequestState.None;
                                break;
                            case RequestState.Absent:

                                package.RequestedState = RequestState.Absent;
                                break;
                            default: break;
                        }
                        break;
                    case LaunchAction.Repair:
                        if (package.PackageID.Contains("Msi_x64"))
                        {
                            package.RequestedState = RequestState.Repair;
                        }
                        else
                        {
                            package.RequestedState = RequestState.None;
                        }
                        break;
                    default:
                        break;
                }
                // Writing the value back is what actually changes Burn's plan for this package.
                args.State = package.RequestedState;

            }
        }

        /// <summary>
        /// Empty handlers. They are attached for upgrade, update and material pack plans but never
        /// detached.
        /// </summary>
        private void onPlanRelatedBundle(object sender, PlanRelatedBundleEventArgs args)
        {

        }
        private void onPlanCompatiblePackage(object sender, PlanCompatiblePackageEventArgs args)
        {

        }

        /// <summary>
        /// Execute the package actions.
        /// </summary>
        private void planComplete(object sender, PlanCompleteEventArgs args)
        {
            LogMessage(LogLevel.Debug, "Begin planComplete()");
            // de-registering event handlers once we are done with the installation.
            BA.PlanComplete -= planComplete;

            LogMessage(LogLevel.Debug, "Call Engine.Apply(hwnd)");
            // Apply starts the actual package changes, with the window handle used as the owner
            // for engine UI.
            BA.Engine.Apply(hwnd);
            LogMessage(LogLevel.Debug, "Begin planComplete()");
        }

        #endregion private Methods

        /// <summary>
        /// Imports the GetACTypeAPI export form the ACReaderLib.dll.
        /// </summary>
        /// <returns></returns>
        [DllImport("ACReaderLib.dll", SetLastError = true)]
        private static extern uint GetACTypeAPI();
    }
}
