/*
 * Keeps a Panther.Server process running for the current host. A monitoring loop either adopts a
 * live process or starts one from the Panther.Server folder, waits for it to exit, and repeats. A
 * generation counter lets each StartMonitoringAsync call end earlier loops. A null host, when a
 * host was set, clears it and kills the tracked process.
 */
using Panther.Core.Services;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace Panther.WPF.Services
{
    public class PantherServerWatchDogService : IPantherServerWatchDogService
    {
        private static readonly string ProcessName = "Panther.Server";
        private static readonly string WorkingFolder = Path.Combine(Environment.CurrentDirectory, "Panther.Server");
        private static readonly string PathToExe = Path.Combine(WorkingFolder, ProcessName + ".exe");
        private Process _monitoringProcess = null;
        private int _generation;

        public string Host { get; private set; }

        public PantherServerWatchDogService()
        {
        }

        public async Task StartMonitoringAsync(string host)
        {
            // Each call takes a new generation, and an older loop stops at its next check. For
            // example, a loop on generation 1 ends after its current process exits once a later
            // call raises the counter to 2.
            var generation = Interlocked.Increment(ref _generation);

            if (host != null)
            {
                this.Host = host;
            }
            else if (host != this.Host)
            {
                this.Host = host;
                Kill();
                return;
            }

            while (generation == Volatile.Read(ref _generation))
            {
                try
                {
                    await LaunchAsync();
                }
                catch
                {
                    // A failure waits ten seconds before the next attempt; a normal exit restarts
                    // straight away.
                    await Task.Delay(TimeSpan.FromSeconds(10));
                }
            }
        }

        public async Task LaunchAsync()
        {
            var liveProcess = Process.GetProcessesByName(ProcessName).FirstOrDefault();

            if (liveProcess != null && liveProcess.Responding)
            {
                _monitoringProcess = liveProcess;

                // A null command line makes this test false, so the process is kept. A command
                // line without Host kills the process and returns, and the loop then calls
                // LaunchAsync again.
                if (GetCommandLine(_monitoringProcess)?.Contains(Host) == false)
                {
                    Kill();
                    return;
                }
            }
            else
            {
                _monitoringProcess = new Process();
                // Host is passed as /Device:IP=<host>, which is the text the command-line check
                // above looks for.
                var startInfo = new ProcessStartInfo(PathToExe)
                {
                    Arguments = $"/Device:IP={Host}",
                    WorkingDirectory = WorkingFolder,
                    UseShellExecute = true,
                    WindowStyle = ProcessWindowStyle.Minimized
                };
                _monitoringProcess.StartInfo = startInfo;
                _monitoringProcess.Start();
            }

            await _monitoringProcess.WaitForExitAsync();
        }

        public void Kill()
        {
            // Only the last tracked process is killed; before any launch this does nothing.
            _monitoringProcess?.Kill();
        }

        private string GetCommandLine(Process process)
        {
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher($"SELECT CommandLine FROM Win32_Process WHERE ProcessId = {process.Id}"))
            using (ManagementObjectCollection objects = searcher.Get())
            {
                // Returns null when WMI finds no process with that id or the process has no
                // CommandLine value.
                return objects.Cast<ManagementBaseObject>().SingleOrDefault()?["CommandLine"]?.ToString();
            }
        }
    }
}
