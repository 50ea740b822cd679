using CommonServiceLocator;
using GALRALIX.CADCAM.Setup.Enums;
using System;
using System.Diagnostics;
using System.IO;

namespace GALRALIX.CADCAM.Setup.Models
{
    /// <summary>
    /// Asks LicenseManager.exe, beside this assembly, for the licence state. Its exit code is the
    /// LicenseCheckResult; a code setup does not know gives unkown.
    /// </summary>
    class LicenseCheckModel
    {
        #region Constructor

        public LicenseCheckModel()
        {
            baModel = ServiceLocator.Current.GetInstance<BootstrapperApplicationModel>();
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// The result of the last check; unkown until CheckLicenseStatus has run.
        /// </summary>
        public LicenseCheckResult LicenseCheckResult { get; private set; } = LicenseCheckResult.unkown;

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Runs LicenseManager.exe /CheckLicenses without a window and waits for it to end. When it
        /// is missing or cannot be started, the result is NoDongle.
        /// </summary>
        public void CheckLicenseStatus()
        {
            string setupFolder = Path.GetDirectoryName(GetType().Assembly.Location);
            string licenseManagerExePath = Path.Combine(setupFolder, @"LicenseManager\LicenseManager.exe");

            if (!new FileInfo(licenseManagerExePath).Exists)
            {
                baModel.LogMessage("LicenseManager.exe not found! The licenses could not be checked.");
                LicenseCheckResult = LicenseCheckResult.NoDongle;
                return;
            }

            try
            {
                ProcessStartInfo psi = new ProcessStartInfo(licenseManagerExePath);
                psi.Arguments = "/CheckLicenses /culture=" + baModel.SetupLanguage;
                psi.UseShellExecute = false;
                psi.CreateNoWindow = true;
                // The same working folder as when the licence manager is run for the user: the
                // folder above the LicenseManager folder.
                psi.WorkingDirectory = setupFolder;

                using (Process process = Process.Start(psi))
                {
                    process.WaitForExit();
                    int exitCode = process.ExitCode;
                    LicenseCheckResult = Enum.IsDefined(typeof(LicenseCheckResult), exitCode) ? (LicenseCheckResult)exitCode : LicenseCheckResult.unkown;
                }
            }
            catch (Exception ex)
            {
                baModel.LogMessage(String.Format("Exception while trying to check the licenses! Message: {0}", ex.Message));
                LicenseCheckResult = LicenseCheckResult.NoDongle;
            }
        }

        #endregion Public Methods

        #region Private Properties

        private BootstrapperApplicationModel baModel { get; set; }

        #endregion Private Properties
    }
}
