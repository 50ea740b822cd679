/*
 * Writes setup analytics as JSON lines to a file under the user's temp folder, reads such files
 * back, starts an external log collector, and stores the user's participation choice under the
 * current user's registry. The constructor checks for a logging forwarder service and reads the
 * stored choice. Callers open the file with TryOpenStream, call Log for each event, then Close.
 * AnalyseLog, RunLogCollector and TryDeleteAnalyticsJson each close any open writer before they
 * touch files. TryOpenStream, Log and RunLogCollector do nothing when AnalyticsLogging is false.
 */
using GALRALIX.CADCAM.Setup.Analytics.Data;
using GALRALIX.CADCAM.Setup.Analytics.Messages;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Text;

namespace GALRALIX.CADCAM.Setup.Analytics
{
	public class SetupAnalytics
	{
		private readonly String APIVERSIONSTRING = "v1.0";
		private readonly String COMPANYNAME = "Valtara Evvovik";
		/// <summary>
		/// Folder and file names below Path.GetTempPath() where the JSON log is kept.
		/// </summary>
		private readonly String SETUPANALYTICSFOLDERNAME = "DsSetupTelemetry";
		private readonly String SETUPANALYTICSFILENAME = "analytics.json";
		/// <summary>
		/// DWORD under HKCU\Software\&lt;COMPANYNAME&gt;\CADCAM\Setup; any value above zero means
		/// the user takes part.
		/// </summary>
		private readonly String SETUPANALYTICSREGVALUENAME = "ParticipateAnalytics";

		public Boolean AnalyticsLogging { get; private set; } = true;
		/// <summary>
		/// Stamped on every logged message; if it is left as Guid.Empty, messages carry Guid.Empty
		/// too.
		/// </summary>
		public Guid SessionId { get; set; } = Guid.Empty;
		/// <summary>
		/// Null whenever no file is open; Log relies on this to skip writing.
		/// </summary>
		private StreamWriter streamWriter { get; set; }

		/// <summary>
		/// Set from the registry in the constructor and by SetAnalyticsParticipation; it stays
		/// false when the Setup key is missing.
		/// </summary>
		public Boolean ParticipateAnalytics { get; set; }
		/// <summary>
		/// Set true only when the forwarder service exists and is running at construction time.
		/// </summary>
		public Boolean LfsServiceAvailable { get; set; }

		public SetupAnalytics()
		{
			checkLoggingForwarderService();
			checkSetupAnalyticsParticipation();
		}

		/// <summary>
		/// Opens in append mode, so earlier lines in analytics.json are kept.
		/// </summary>
		public void TryOpenStream()
		{
			if (AnalyticsLogging)
				tryOpenJsonStream(false);
		}

		public void TryOpenStream(Boolean overwrite)
		{
			if (AnalyticsLogging)
				tryOpenJsonStream(overwrite);
		}

		public void Close()
		{
			if (streamWriter != null)
			{
				streamWriter.Close();
				// Resetting to null makes Log stop writing and makes later Close calls do nothing.
				streamWriter = null;
			}
		}

		/// <summary>
		/// Each call writes one JSON line. Calls made before TryOpenStream, after Close, or after a
		/// failed open are dropped without error.
		/// </summary>
		public void Log(String shortproductname, String stage, String phase, Object data = null)
		{
			if (AnalyticsLogging && streamWriter != null)
			{
				BaseMessage msg = new BaseMessage(SessionId, shortproductname, stage, phase, data);
				streamWriter.WriteLine(JsonConvert.SerializeObject(msg));
			}
		}

		/// <summary>
		/// Reads analytics_&lt;pid&gt;.json from the temp analytics folder, one BaseMessage per
		/// line, and returns null if that file is absent. For example, pid 4120 reads
		/// DsSetupTelemetry\analytics_4120.json.
		/// </summary>
		public List<BaseMessage> AnalyseLog(int pid)
		{
			// close the StreamWriter
			if (streamWriter != null)
				Close();

			// build the path to the setup analytics folder
			String path = Path.Combine(Path.GetTempPath(), SETUPANALYTICSFOLDERNAME);
			path = Path.Combine(path, String.Format("analytics_{0}.json", pid.ToString()));

			// read the json file
			FileInfo file = new FileInfo(path);
			if (file.Exists == true)
			{
				List<BaseMessage> data;

				using (StreamReader sr = new StreamReader(path))
				{
					data = new List<BaseMessage>();
					while (sr.Peek() >= 0)
					{
						BaseMessage m = JsonConvert.DeserializeObject<BaseMessage>(sr.ReadLine());
						// Newtonsoft fills the Object-typed Data with a JObject. Its ToString
						// gives the JSON text, which is parsed again into the class named by
						// DataType. Payloads of any other class remain JObjects.
						if (m.Data != null)
						{
							Type t = m.DataType;
							if (t.Equals(typeof(ProductInfoData)))
								m.Data = JsonConvert.DeserializeObject<ProductInfoData>(m.Data.ToString());
							if (t.Equals(typeof(BundleInfoData)))
								m.Data = JsonConvert.DeserializeObject<BundleInfoData>(m.Data.ToString());
							if (t.Equals(typeof(EnvironmentData)))
								m.Data = JsonConvert.DeserializeObject<EnvironmentData>(m.Data.ToString());
							if (t.Equals(typeof(ErrorCodeData)))
								m.Data = JsonConvert.DeserializeObject<ErrorCodeData>(m.Data.ToString());
						}
						data.Add(m);
					}
				}

				return data;
			}

			return null;
		}

		/// <summary>
		/// Starts the collector hidden and does not wait for it to finish; nothing happens if its
		/// executable is missing.
		/// </summary>
		public void RunLogCollector(Boolean collectlogfiles)
		{
			if (AnalyticsLogging)
			{
				// close the StreamWriter
				if (streamWriter != null)
					Close();

				// build the path to the executable
				String path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), COMPANYNAME);
				path = Path.Combine(path, "CADCAM");
				path = Path.Combine(path, "Setup Analytics");
				path = Path.Combine(path, APIVERSIONSTRING);
				path = Path.Combine(path, "WelsaZo.Entry.exe");

				// start the analytics logger
				FileInfo file = new FileInfo(path);
				if (file.Exists == true)
				{
					ProcessStartInfo startinfo = new ProcessStartInfo();

					startinfo.FileName = path;
					startinfo.CreateNoWindow = true;
					startinfo.WindowStyle = ProcessWindowStyle.Hidden;
					// /IsExtended is passed only when collectlogfiles is true.
					if (collectlogfiles)
						startinfo.Arguments = "/IsEnabled /IsExtended /Mode:SetupAnalytics";
					else
						startinfo.Arguments = "/IsEnabled /Mode:SetupAnalytics";

					// Any exception from starting the process is swallowed, so the caller never
					// sees a failure here.
					try
					{
						Process.Start(startinfo);
					}
					catch (Exception) { }
				}
			}
		}

		/// <summary>
		/// Creates the key chain if needed and writes DWORD 1, which
		/// checkSetupAnalyticsParticipation reads as participating.
		/// </summary>
		public void SetAnalyticsParticipation()
		{
			String regpath = String.Format("Software\\{0}\\CADCAM\\Setup", COMPANYNAME);
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regpath))
			{
				key.SetValue(SETUPANALYTICSREGVALUENAME, 1, RegistryValueKind.DWord);
			}
			ParticipateAnalytics = true;
		}

		/// <summary>
		/// Removes the participation value, then walks up through Setup, CADCAM and the company
		/// key, deleting each key only while it has no values and no subkeys. If the Setup key is
		/// missing, nothing is done.
		/// </summary>
		public void ClearSetupAnalyticsParticipation()
		{
			String softwareKeyPath = "Software";
			String companyKeyPath = String.Format("Software\\{0}", COMPANYNAME);
			String cadcamKeyPath = String.Format("Software\\{0}\\CADCAM", COMPANYNAME);
			String setupKeyPath = String.Format("Software\\{0}\\CADCAM\\Setup", COMPANYNAME);

			using (RegistryKey setupKey = Registry.CurrentUser.OpenSubKey(setupKeyPath, true))
			{
				if (setupKey != null)
				{
					// The false argument means a missing value is not treated as an error.
					setupKey.DeleteValue(SETUPANALYTICSREGVALUENAME,false);

					if ((setupKey.SubKeyCount == 0) && (setupKey.ValueCount == 0))
					{
						using (RegistryKey cadcamKey = Registry.CurrentUser.OpenSubKey(cadcamKeyPath, true))
						{
							cadcamKey.DeleteSubKey("Setup",false);
							if ((cadcamKey.SubKeyCount == 0) && (cadcamKey.ValueCount == 0))
							{
								using (RegistryKey companyKey = Registry.CurrentUser.OpenSubKey(companyKeyPath, true))
								{
									companyKey.DeleteSubKey("CADCAM", false);
									if ((companyKey.SubKeyCount == 0) && (companyKey.ValueCount == 0))
									{
										using (RegistryKey softwareKey = Registry.CurrentUser.OpenSubKey(softwareKeyPath, true))
										{
											softwareKey.DeleteSubKey(COMPANYNAME, false);
										}
									}
								}
							}
						}
					}
				}
			}

		}

		/// <summary>
		/// Closes this instance's writer first, because it holds analytics.json open, then deletes
		/// that file if it exists.
		/// </summary>
		public void TryDeleteAnalyticsJson()
		{
			// close the StreamWriter
			if (streamWriter != null)
				Close();

			// build the path to the setup analytics folder
			String path = Path.Combine(Path.GetTempPath(), SETUPANALYTICSFOLDERNAME);
			path = Path.Combine(path, SETUPANALYTICSFILENAME);

			// check if file exists and try to delete
			FileInfo file = new FileInfo(path);
			if (file.Exists)
				file.Delete();
		}

		/// <summary>
		/// Closes a writer that is still open, then appends to the file, and deletes it first only
		/// when overwrite is true. If opening fails, streamWriter stays null, so Log writes nothing.
		/// </summary>
		private void tryOpenJsonStream(Boolean overwrite)
		{
			// close the StreamWriter
			if (streamWriter != null)
				Close();

			// build the path to the setup analytics folder
			String path = Path.Combine(Path.GetTempPath(), SETUPANALYTICSFOLDERNAME);

			// create the folder if it doesn't exist yet
			DirectoryInfo folder = new DirectoryInfo(path);
			// The folder is created on first use so the StreamWriter below can create the file.
			if (folder.Exists == false)
				Directory.CreateDirectory(path);

			// build the path to the setup analytics file
			path = Path.Combine(path, SETUPANALYTICSFILENAME);

			// delete the file if we should
			FileInfo file = new FileInfo(path);
			if (overwrite && file.Exists)
				File.Delete(path);

			// open the file
			try
			{
				// With append set to true, the file is created if it is missing and extended if it
				// exists; the text is written as UTF-8.
				streamWriter = new StreamWriter(path, true, Encoding.UTF8);
				// AutoFlush pushes each Log line to disk immediately, so lines are written even if
				// Close is never called.
				streamWriter.AutoFlush = true;
			}
			catch
			{
				if (streamWriter != null)
					streamWriter.Close();
			}
		}

		private void checkLoggingForwarderService()
		{
			// The service is looked up by name first, because reading Status on a controller for a
			// service that does not exist throws. A stopped or missing service leaves
			// LfsServiceAvailable unchanged.
			ServiceController service = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == "ValtaraEvvovikLoggingForwarderService");
			if (service != null)
			{
				using (ServiceController controller = new ServiceController("ValtaraEvvovikLoggingForwarderService"))
				{
					if (controller.Status == ServiceControllerStatus.Running)
						this.LfsServiceAvailable = true;
				}
			}
		}

		private void checkSetupAnalyticsParticipation()
		{
			String regpath = String.Format("Software\\{0}\\CADCAM\\Setup", COMPANYNAME);
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(regpath, false))
			{
				if (key != null)
				{
					// GetValue returns -1 when the value is absent. A missing value, 0 or a
					// negative number therefore all mean no participation, while a value of 1
					// gives true.
					int value = (Int32)key.GetValue(SETUPANALYTICSREGVALUENAME, -1);
					if (value <= 0)
						this.ParticipateAnalytics = false;
					else
						this.ParticipateAnalytics = true;
				}
			}
		}

		private Boolean isDirectoryEmpty(String path)
		{
			// GetFileSystemEntries lists both files and subfolders; the folder counts as empty
			// when the enumerator has no first item.
			using (IEnumerator<string> it = ((IEnumerable<string>)Directory.GetFileSystemEntries(path)).GetEnumerator())
			{
				return !it.MoveNext();
			}
		}
	}
}
