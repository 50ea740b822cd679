/*
 * Tests setup pieces that can run without Burn: the named-event handshake, the resource texts, the
 * licence check and the UI config reset. Tests that need BootstrapperApplicationModel register an
 * uninitialized instance through registerModel, set only what the code under test reads, and reset
 * the container afterwards. External programs are shell scripts from TestFiles. Each records its
 * arguments to a file and exits with a chosen code.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Ioc;
using GALRALIX.CADCAM.Setup.Enums;
using GALRALIX.CADCAM.Setup.Models;
using GALRALIX.CADCAM.Setup.Resources;
using Xunit;

namespace GALRALIX.CADCAM.Setup.Tests
{
    public class SetupTests
    {
        [Fact]
        public void OpenOrWaitFindsTheLaunchersEventAndGivesUpAfterItsTimeout()
        {
            // Created unsignalled and manual-reset, so OpenOrWait finds an existing event well
            // within its 3000 ms.
            using (EventWaitHandle launcher = NamedEvents.OpenOrCreate("DSSetupLauncherTest", false, EventResetMode.ManualReset))
            using (EventWaitHandle found = NamedEvents.OpenOrWait("DSSetupLauncherTest", 3000))
            {
                Assert.NotNull(found);
                // Both handles name the same event, so setting one signals the other.
                launcher.Set();
                Assert.True(found.WaitOne(1000));
            }

            Stopwatch watch = Stopwatch.StartNew();
            // With no such event, OpenOrWait returns null, and only after its full timeout; the
            // next line checks that at least 200 ms passed.
            Assert.Null(NamedEvents.OpenOrWait("DSSetupLauncherMissing", 200));
            Assert.True(watch.ElapsedMilliseconds >= 200);
        }

        [Fact]
        public void EveryTextOfTheSetupIsInItsResources()
        {
            foreach (Type resources in new[] { typeof(CustomBaRes), typeof(CustomBaSysRes) })
            {
                // Resx-generated resource properties are internal static, hence NonPublic. Keeping
                // only string properties skips ResourceManager and Culture.
                var texts = resources.GetProperties(BindingFlags.Static | BindingFlags.NonPublic).Where(p => p.PropertyType == typeof(string)).ToList();
                Assert.NotEmpty(texts);
                // p.Name is the failure message, so an empty text is reported by its key.
                Assert.All(texts, p => Assert.False(string.IsNullOrEmpty((string)p.GetValue(null)), p.Name));
            }
            // This text is used as a format string; without {0} the inserted detail would be lost.
            Assert.Contains("{0}", CustomBaRes.ERROR_VM_ERRORTEXT);
            Assert.StartsWith("{\\rtf1", CustomBaSysRes.SETUP_ANALYTICS_RTF);
        }

        /// <summary>
        /// Registers the model as it stands before Burn fills it; the caller sets what its job reads.
        /// </summary>
        private static BootstrapperApplicationModel registerModel()
        {
            // GetUninitializedObject skips every constructor, so all fields keep their defaults
            // and BaEngine stays null.
            var model = (BootstrapperApplicationModel)FormatterServices.GetUninitializedObject(typeof(BootstrapperApplicationModel));
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);
            // Reset drops registrations from earlier tests; the factory then returns this same
            // instance on every request.
            SimpleIoc.Default.Reset();
            SimpleIoc.Default.Register(() => model);
            return model;
        }

        [Fact]
        public void CheckLicenseStatusMapsTheLicenseManagersExitCode()
        {
            // LicenseCheckModel passes SetupLanguage as /culture.
            registerModel().SetupLanguage = "de-DE";

            string setupFolder = Path.GetDirectoryName(typeof(LicenseCheckModel).Assembly.Location);
            // The same place LicenseCheckModel looks: a LicenseManager folder next to the setup
            // assembly.
            string licenseManager = Path.Combine(setupFolder, "LicenseManager", "LicenseManager.exe");
            string argsFile = Path.Combine(Path.GetTempPath(), "licensemanager.args");
            try
            {
                LicenseCheckModel check = new LicenseCheckModel();
                Assert.Equal(LicenseCheckResult.unkown, check.LicenseCheckResult);

                // The script exits with 4, which the test expects to map to DemoLicense.
                TestFiles.WriteProgram(licenseManager, argsFile, 4);
                check.CheckLicenseStatus();
                Assert.Equal(LicenseCheckResult.DemoLicense, check.LicenseCheckResult);
                Assert.Equal("/CheckLicenses /culture=de-DE", File.ReadAllText(argsFile).Trim());

                // 42 is not a value of LicenseCheckResult, so the result falls back to unkown.
                TestFiles.WriteProgram(licenseManager, argsFile, 42);
                check.CheckLicenseStatus();
                Assert.Equal(LicenseCheckResult.unkown, check.LicenseCheckResult);
            }
            finally
            {
                // Removed so that no later test finds a licence manager it did not write.
                File.Delete(licenseManager);
                File.Delete(argsFile);
                SimpleIoc.Default.Reset();
            }
        }

        [Fact]
        public void ResetFirstTimeSetupDialogDeletesTheProductsUiConfig()
        {
            BootstrapperApplicationModel model = registerModel();
            // The config path expected below combines the company and division folder names, a
            // folder for the product, a Major.Minor.ServicePack folder ("5.0.1"), and the revision
            // in the file name ("config.42...").
            model.Product = Products.CERECOrtho;
            model.Company = "Valtara Evvovik";
            model.DevisionDirectoryName = "CADCAM";
            model.MajorVersionString = "5";
            model.MinorVersionString = "0";
            model.ServicePackVersionString = "1";
            model.RevisionString = "42";
            string productFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Valtara Evvovik", "CADCAM", "CEREC OrthoWin10");
            string config = Path.Combine(productFolder, "5.0.1", "GUI", "config.42.Installation.ui.json");
            Directory.CreateDirectory(Path.GetDirectoryName(config));
            File.WriteAllText(config, "{}");
            try
            {
                // With no Burn engine here, the log line that follows the delete throws.
                Record.Exception(() => new ResultModel().ResetFirstTimeSetupDialog());
                Assert.False(File.Exists(config));
            }
            finally
            {
                // Removes the product folder with everything this test created under it.
                Directory.Delete(productFolder, true);
                SimpleIoc.Default.Reset();
            }
        }
    }
}
