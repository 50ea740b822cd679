/*
 * Holds one setup bundle's source folder, product and upgrade codes, display name, tag and action,
 * all set once through the constructor. AnalyseLog rebuilds this type from a logged message's Data
 * when that message's DataType names this class.
 */
namespace GALRALIX.CADCAM.Setup.Analytics.Data
{
	public class BundleInfoData
	{
		public string BundleOriginalSourceFolder { get; private set; }
		public string BundleProductCode { get; private set; }
		public string BundleUpgradeCode { get; private set; }
		public string BundleDisplayName { get; private set; }
		public string BundleTag { get; private set; }
		public string BundleAction { get; private set; }

		public BundleInfoData(string bundleoriginalsourcefolder, string bundleproductcode, string bundleupgradecode, string bundledisplayname, string bundletag, string bundleaction)
		{
			this.BundleOriginalSourceFolder = bundleoriginalsourcefolder;
			this.BundleProductCode = bundleproductcode;
			this.BundleUpgradeCode = bundleupgradecode;
			this.BundleDisplayName = bundledisplayname;
			this.BundleTag = bundletag;
			this.BundleAction = bundleaction;
		}
	}
}
