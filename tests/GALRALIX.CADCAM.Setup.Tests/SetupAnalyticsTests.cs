/*
 * Checks SetupAnalytics against the machine state it touches: the JSON log in the temp telemetry
 * folder, the participation value in the current user's registry, the collector program under the
 * common application data folder, and the list of running processes. Each test starts with the
 * company registry key and the log file removed. Dispose removes the key and the collector folder
 * again, so no test depends on another's leftovers. logSession writes a fixed five-entry session
 * that two tests read back.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using GALRALIX.CADCAM.Setup.Analytics;
using GALRALIX.CADCAM.Setup.Analytics.Data;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GALRALIX.CADCAM.Setup.Tests
{
    public class SetupAnalyticsTests : IDisposable
    {
        /// <summary>
        /// Deleted as a whole before and after each test. Its CADCAM\Setup subkey holds the
        /// ParticipateAnalytics value the tests set and read.
        /// </summary>
        private const string CompanyKey = @"Software\Valtara Evvovik";
        /// <summary>
        /// The log file that SetupAnalytics is expected to write in the telemetry folder.
        /// </summary>
        private static readonly string logFile = Path.Combine(TestFiles.TelemetryFolder, "analytics.json");
        private static readonly string collectorFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Valtara Evvovik");

        public SetupAnalyticsTests()
        {
            // With false as its second argument, DeleteSubKeyTree does not throw when the key is
            // missing, so a clean machine is fine.
            Registry.CurrentUser.DeleteSubKeyTree(CompanyKey, false);
            if (File.Exists(logFile))
                File.Delete(logFile);
        }

        public void Dispose()
        {
            // The log file is left here; the next constructor removes it.
            Registry.CurrentUser.DeleteSubKeyTree(CompanyKey, false);
            if (Directory.Exists(collectorFolder))
                Directory.Delete(collectorFolder, true);
        }

        private static SetupAnalytics logSession(Guid session)
        {
            SetupAnalytics analytics = new SetupAnalytics { SessionId = session };
            // Opening with true overwrites, so the file then holds only the five lines below.
            analytics.TryOpenStream(true);
            // Entry order is fixed, and the tests read entries by index: 0 BundleInfo, 1 Product,
            // 2 Environment, 3 FinalResult, 4 BeginProgress.
            analytics.Log("Product", "CustomBA", "BundleInfo", new BundleInfoData("src", "{P}", "{U}", "Name", "Tag", "Install"));
            analytics.Log("Product", "CustomBA", "Product", new ProductInfoData("loc", "1.0", "Full", "2.0", "/q"));
            analytics.Log("Product", "CustomBA", "Environment", new EnvironmentData("PC", "Win", "user", "dom", 8, true));
            analytics.Log("Product", "CustomBA", "FinalResult", new ErrorCodeData(1602));
            analytics.Log("Product", "CustomBA", "BeginProgress");
            analytics.Close();
            return analytics;
        }

        [Fact]
        public void LogWritesOneJsonLinePerCallWithTheSessionId()
        {
            Guid session = Guid.NewGuid();
            SetupAnalytics analytics = logSession(session);

            string[] lines = File.ReadAllLines(logFile);
            // Five Log calls give five lines.
            Assert.Equal(5, lines.Length);
            Assert.All(lines, line => Assert.Equal(session, JObject.Parse(line)["SessionID"].ToObject<Guid>()));
            Assert.Equal(1602, (int)JObject.Parse(lines[3])["Data"]["ErrorCode"]);
            // Data is written as an explicit JSON null when no data is given. A missing property
            // would make this lookup return a C# null, and .Type would then throw.
            Assert.Equal(JTokenType.Null, JObject.Parse(lines[4])["Data"].Type);

            // Calls after Close are dropped; opening without overwrite appends, also when the
            // stream is opened a second time before Close.
            analytics.Log("Product", "CustomBA", "Dropped");
            // A second open before Close must not write a line twice: the count goes from 5 to 6,
            // with only "Appended" added and "Dropped" absent.
            analytics.TryOpenStream();
            analytics.TryOpenStream();
            analytics.Log("Product", "CustomBA", "Appended");
            analytics.Close();
            lines = File.ReadAllLines(logFile);
            Assert.Equal(6, lines.Length);
            Assert.Equal("Appended", (string)JObject.Parse(lines[5])["Phase"]);
        }

        [Fact]
        public void AnalyseLogRestoresTheTypedDataAndGivesNullForAMissingFile()
        {
            Guid session = Guid.NewGuid();
            SetupAnalytics analytics = logSession(session);
            int pid = Process.GetCurrentProcess().Id;
            // AnalyseLog(pid) reads analytics_<pid>.json, so the session log is copied to that
            // name.
            string pidFile = Path.Combine(TestFiles.TelemetryFolder, $"analytics_{pid}.json");
            File.Copy(logFile, pidFile, true);

            var messages = analytics.AnalyseLog(pid);
            // Deleted straight away, so the last AnalyseLog call finds no file and must return
            // null.
            File.Delete(pidFile);

            Assert.Equal(5, messages.Count);
            // Each entry's Data comes back as its own typed class, chosen by entry, not as a
            // generic JSON object.
            Assert.Equal("Tag", Assert.IsType<BundleInfoData>(messages[0].Data).BundleTag);
            Assert.Equal("2.0", Assert.IsType<ProductInfoData>(messages[1].Data).ProductVersion);
            Assert.Equal(8, Assert.IsType<EnvironmentData>(messages[2].Data).ProcessorCount);
            Assert.Equal(1602, Assert.IsType<ErrorCodeData>(messages[3].Data).ErrorCode);
            Assert.Null(messages[4].Data);
            Assert.All(messages, m => Assert.Equal(session, m.SessionID));
            Assert.Null(analytics.AnalyseLog(pid));
        }

        [Fact]
        public void ParticipationIsKeptInTheRegistryAndClearedWithItsEmptyKeys()
        {
            // With the key deleted in the constructor, there is no participation.
            Assert.False(new SetupAnalytics().ParticipateAnalytics);

            new SetupAnalytics().SetAnalyticsParticipation();
            Assert.True(new SetupAnalytics().ParticipateAnalytics);

            new SetupAnalytics().ClearSetupAnalyticsParticipation();
            Assert.False(new SetupAnalytics().ParticipateAnalytics);
            // Clearing also removes the parent keys that become empty, up to and including the
            // company key.
            Assert.Null(Registry.CurrentUser.OpenSubKey(CompanyKey));
        }

        [Fact]
        public void ClearingStopsAtAKeyStillInUseAndZeroMeansNotParticipating()
        {
            // A DWORD 0 must read as not participating, not merely the value being present.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(CompanyKey + @"\CADCAM\Setup"))
                key.SetValue("ParticipateAnalytics", 0, RegistryValueKind.DWord);
            // An unrelated sibling keeps CADCAM and the company key non-empty, so clearing must
            // stop after removing Setup.
            Registry.CurrentUser.CreateSubKey(CompanyKey + @"\CADCAM\Other").Close();
            Assert.False(new SetupAnalytics().ParticipateAnalytics);

            new SetupAnalytics().ClearSetupAnalyticsParticipation();

            Assert.Null(Registry.CurrentUser.OpenSubKey(CompanyKey + @"\CADCAM\Setup"));
            Assert.NotNull(Registry.CurrentUser.OpenSubKey(CompanyKey + @"\CADCAM\Other"));
        }

        [Fact]
        public void TryDeleteAnalyticsJsonRemovesTheLog()
        {
            SetupAnalytics analytics = new SetupAnalytics();
            analytics.TryOpenStream();
            analytics.Log("Product", "CustomBA", "BeginProgress");

            analytics.TryDeleteAnalyticsJson();

            // The log must be gone even though the stream was opened and written to without Close.
            Assert.False(File.Exists(logFile));
        }

        [Fact]
        public void RunLogCollectorStartsTheCollectorWithOrWithoutExtendedLogs()
        {
            string argsFile = Path.Combine(Path.GetTempPath(), "collector.args");
            // File.Delete does not throw for a missing file. Deleting first means WaitForText sees
            // only this run's output.
            File.Delete(argsFile);
            // Nothing there: nothing starts and nothing throws.
            new SetupAnalytics().RunLogCollector(true);
            // WaitForText waits about five seconds before giving null, so this step is slow by
            // design.
            Assert.Null(TestFiles.WaitForText(argsFile));

            // A shell script at the path the collector is looked for; it records its arguments and
            // exits 0.
            TestFiles.WriteProgram(Path.Combine(collectorFolder, "CADCAM", "Setup Analytics", "v1.0", "WelsaZo.Entry.exe"), argsFile, 0);

            new SetupAnalytics().RunLogCollector(true);
            // true adds /IsExtended between /IsEnabled and /Mode.
            Assert.Equal("/IsEnabled /IsExtended /Mode:SetupAnalytics", TestFiles.WaitForText(argsFile));
            // Removed between runs so the next wait cannot read the previous arguments.
            File.Delete(argsFile);
            new SetupAnalytics().RunLogCollector(false);
            Assert.Equal("/IsEnabled /Mode:SetupAnalytics", TestFiles.WaitForText(argsFile));
            File.Delete(argsFile);
        }

        [Fact]
        public void TheForwarderServiceIsAvailableOnlyWhileItRuns()
        {
            // A process's name is its file name, so running this copy of sleep gives a process
            // named like the forwarder service for 30 seconds.
            string service = Path.Combine(Path.GetTempPath(), "ValtaraEvvovikLoggingForwarderService");
            File.Copy("/bin/sleep", service, true);
            Assert.False(new SetupAnalytics().LfsServiceAvailable);

            using (Process process = Process.Start(service, "30"))
            {
                try
                {
                    Assert.True(new SetupAnalytics().LfsServiceAvailable);
                }
                finally
                {
                    // WaitForExit after Kill makes sure the process has left the process list
                    // before the final false is asserted.
                    process.Kill();
                    process.WaitForExit();
                }
            }
            Assert.False(new SetupAnalytics().LfsServiceAvailable);
            File.Delete(service);
        }
    }
}
