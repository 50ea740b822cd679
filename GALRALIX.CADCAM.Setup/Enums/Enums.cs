namespace GALRALIX.CADCAM.Setup.Enums
{
    /// <summary>
    /// Defines the AC type of the Computer.
    /// </summary>
    public enum ACType
    {
        /// <summary>
        /// When the user denied the AC type detection a value of none is used.
        /// </summary>
        ACTypeNone,
        /// <summary>
        /// When the client is a full Blue.
        /// </summary>
        ACTypeFullBlue,
        /// <summary>
        /// When the client is a ppu Blue.
        /// </summary>
        ACTypePPUBlue,
        /// <summary>
        /// When the client is a connect Blue.
        /// </summary>
        ACTypeConnectBlue,
        /// <summary>
        /// When the client is a Full CCT.
        /// </summary>
        ACTypeFullCCT,
        /// <summary>
        /// When the client is a PPU CCT.
        /// </summary>
        ACTypePPUCCT,
        /// <summary>
        /// When the client is a Connect CCT.
        /// </summary>
        ACTypeConnectCCT,
        /// <summary>
        /// When the client is a Omnidock Full CCT.
        /// </summary>
        ACTypeOmnidockFullCCT,
        /// <summary>
        /// When the client is a Omnidock Connect CCT.
        /// </summary>
        ACTypeOmnidockConnectCCT,
        /// <summary>
        /// When the client is a Apollo DI.
        /// </summary>
        ACTypeApolloDI,
        /// <summary>
        /// When the client is a Full CCT.
        /// </summary>
        ACIITypeFullCCT,
        /// <summary>
        /// When the client is a Full QCC.
        /// </summary>
        ACIITypeFullQCC,
        /// <summary>
        /// When the client is a Connect CCT.
        /// </summary>
        ACIITypeConnectCCT,
        /// <summary>
        /// When the client is a Connect QCC.
        /// </summary>
        ACIITypeConnectQCC,
    }

    /// <summary>
    /// Defines dialog setup product UI.
    /// </summary>
    public enum Products
    {
        /// <summary>
        /// Logo, graphics, text depending on CEREC dependencies.
        /// </summary>
        CEREC,
        /// <summary>
        /// Logo, graphics, text depending on CEREC Ortho dependencies.
        /// </summary>
        CERECOrtho,
        /// <summary>
        /// Logo, graphics, text depending on CONNECT dependencies.
        /// </summary>
        Connect,
        /// <summary>
        /// Logo, graphics, text depending on inLab dependencies.
        /// </summary>
        inLab,
        /// <summary>
        /// Logo, graphics, text depending on inLab CAM dependencies.
        /// </summary>
        inLabCAM,
        /// <summary>
        /// Logo, graphics, text depending on UNKNOWN dependencies.
        /// </summary>
        unknown
    }

    /// <summary>
    /// Defines which level of the LicenseCheck the setup is currently performing.
    /// </summary>
    /// <remarks>This enum is used by the setup UI vie model.</remarks>
    public enum LicenseCheckState
    {
        /// <summary>
        /// State when the checkIfValidLicensesAvailable() is used only.
        /// </summary>
        CheckLicenses,
        /// <summary>
        /// State when the runLicenseManagerAndWait() is used only.
        /// </summary>
        LicensesChecked,
        /// <summary>
        /// State when the LicenseManager.exe is evoked only.
        /// </summary>
        RunLicenseManager,
        /// <summary>
        /// State when the LicenseManager.exe returns a value setup does not know.
        /// </summary>
        unkown
    }

    /// <summary>
    /// Defines the result setup is checking for.
    /// </summary>
    /// <remarks>This enum is used by the setup UI vie model.</remarks>
    public enum LicenseCheckResult
    {
        /// <summary>
        /// No valid dongle was found.
        /// </summary>
        NoDongle = 0,
        /// <summary>
        /// Wibu is telling setup that this the dongle has an ARGES serial range ID.
        /// </summary>
        ArgesDongle = 1,
        /// <summary>
        /// Dongle license is available but not valid for installing.
        /// </summary>
        NoBaseLicense = 2,
        /// <summary>
        /// Connect license is available but not valid for installing.
        /// </summary>
        NoConnectUpgradeLicense = 3,
        /// <summary>
        /// License is valied but product has DEMO state.
        /// </summary>
        DemoLicense = 4,
        /// <summary>
        /// Valid license is available for all dependencies.
        /// </summary>
        FullLicenses = 5,
        /// <summary>
        /// Setup could not detect the specified states.
        /// </summary>
        unkown
    }
}
