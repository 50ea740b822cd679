/*
 * Holds the launcher's location and version, the product's full name and version, and a command
 * line, all set by the constructor. As message Data it is restored to this type by AnalyseLog when
 * DataType matches.
 */
namespace GALRALIX.CADCAM.Setup.Analytics.Data
{
	public class ProductInfoData
	{
		public string LauncherLocation { get; private set; }
		public string LauncherVersion { get; private set; }
		public string ProductFullName { get; private set; }
		public string ProductVersion { get; private set; }
		public string CmdLine { get; private set; }

		public ProductInfoData(string launcherlocation, string launcherversion, string productfullname, string productversion, string cmdline)
		{
			this.LauncherLocation = launcherlocation;
			this.LauncherVersion = launcherversion;
			this.ProductFullName = productfullname;
			this.ProductVersion = productversion;
			this.CmdLine = cmdline;
		}
	}
}
