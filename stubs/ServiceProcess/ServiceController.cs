// Stand-in for the Windows service manager (System.ServiceProcess), which this machine lacks and
// Mono does not implement. Here a service is a process: it exists and is Running while a process
// of that name runs on this machine. Only the members that SetupAnalytics calls are here.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        Running = 4
    }

    public class ServiceController : IDisposable
    {
        public ServiceController(string name)
        {
            ServiceName = name;
        }

        public string ServiceName { get; private set; }

        public ServiceControllerStatus Status
        {
            get { return runningProcessNames().Contains(ServiceName) ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped; }
        }

        /// <summary>
        /// One service for each name among the running processes.
        /// </summary>
        public static ServiceController[] GetServices()
        {
            return runningProcessNames().Select(name => new ServiceController(name)).ToArray();
        }

        public void Dispose()
        {
        }

        private static HashSet<string> runningProcessNames()
        {
            HashSet<string> names = new HashSet<string>();
            foreach (Process process in Process.GetProcesses())
            {
                // A process that has just ended can still be listed; reading its name then throws.
                try
                {
                    names.Add(process.ProcessName);
                }
                catch (InvalidOperationException) { }
                finally
                {
                    process.Dispose();
                }
            }
            return names;
        }
    }
}
