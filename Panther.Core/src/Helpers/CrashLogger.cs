using System;
using System.IO;
using System.Threading.Tasks;

namespace Panther.Core.Helpers
{
    /// <summary>
    /// Appends each error, with its time and stack trace, to a log file in a folder under the user's documents.
    /// Writing never throws: a crash logger that fails must not hide the crash.
    /// </summary>
    public class CrashLogger : ICrashLogger
    {
        private readonly object _lock = new object();

        public CrashLogger(string docsFolder, string fileName)
        {
            LogFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), docsFolder, fileName);
        }

        public string LogFilePath { get; }

        public void LogError(Exception e)
        {
            if (e == null)
            {
                return;
            }

            try
            {
                lock (_lock)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(LogFilePath));
                    File.AppendAllText(LogFilePath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {e}{Environment.NewLine}{Environment.NewLine}");
                }
            }
            catch (Exception)
            {
            }
        }

        public void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            LogError(e.ExceptionObject as Exception);
        }

        public void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            LogError(e.Exception);
        }
    }
}
