/*
 * Holds one bundle package's identity and engine states: the bootstrapper model creates one per
 * XML package entry, detection sets CurrentState, and planning sets RequestedState and hands it
 * back to the engine.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace GALRALIX.CADCAM.Setup.Models
{
    class PackageModel
    {
        #region public Properties
        public string PackageID { get; private set; }
        /// <summary>
        /// Empty when the XML package entry has no such attribute.
        /// </summary>
        public string ProductCode { get; private set; }
        public string UpgradeCode { get; private set; }
        public PackageState CurrentState { get; set; }
        public RequestState RequestedState { get; set; }
        #endregion public Properties

        public PackageModel(string packageId, string productCode, string upgradeCode)
        {
            PackageID = packageId;
            ProductCode = productCode;
            UpgradeCode = upgradeCode;
        }
    }
}
