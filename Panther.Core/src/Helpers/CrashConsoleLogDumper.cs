using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using Panther.Core.Services;

namespace Panther.Core.Helpers
{
    /// <summary>
    /// On an unhandled or unobserved exception, writes the console lines kept by the console message service
    /// (the traffic with the unit up to the crash) to a file in a folder under the user's documents. Nothing is
    /// written before the service exists, and writing never throws.
    /// </summary>
    public class CrashConsoleLogDumper
    {
        private readonly object _lock = new object();

        public CrashConsoleLogDumper(string docsFolder, string fileName)
        {
            LogFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), docsFolder, fileName);
        }

        public string LogFilePath { get; }

        public void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            DumpConsoleLog();
        }

        public void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            DumpConsoleLog();
        }

        private void DumpConsoleLog()
        {
            try
            {
                IConsoleMessageService consoleMessageService = null;
                if (Mvx.IoCProvider?.TryResolve(out consoleMessageService) != true)
                {
                    return;
                }

                lock (_lock)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(LogFilePath));
                    File.WriteAllLines(LogFilePath, consoleMessageService.ActualMessages.ToList());
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
