/*
 * Carries machine and user details given to its constructor: machine name, OS version, user and
 * domain names, processor count and whether the session is interactive. AnalyseLog turns a logged
 * Data object back into this type by its DataType.
 */
using System;
namespace GALRALIX.CADCAM.Setup.Analytics.Data
{
	public class EnvironmentData
	{
		public String MachineName { get; private set; }
		public String OSVersion { get; private set; }
		public String UserName { get; private set; }
		public String UserDomainName { get; private set; }
		public Int32 ProcessorCount { get; private set; }
		public Boolean UserInteractive { get; private set; }

		public EnvironmentData(String machinename, String osversion, String username, String userdomainname, Int32 processorcount, Boolean userinteractive)
		{
			this.MachineName = machinename;
			this.OSVersion = osversion;
			this.UserName = username;
			this.UserDomainName = userdomainname;
			this.ProcessorCount = processorcount;
			this.UserInteractive = userinteractive;
		}
	}
}
