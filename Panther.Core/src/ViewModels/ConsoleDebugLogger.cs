/*
 * Appends a timestamped line naming the object's hash code, type and calling member to a console
 * log in the user's documents folder, only when the SaveConsoleLogDebug option is on. A failed
 * write waits 100 ms and retries.
 */
using Panther.Core.Helpers;
using Panther.Core.Resources;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels
{
    public static class ConsoleDebugLogger
    {
        private static readonly string ConsoleLogPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), LocalStrings.ApplicationName + @"\console.log");

        public static void LogConsole(this object that, string message, [CallerMemberName] string caller = null)
        {
            if (DebugHelper.Options.SaveConsoleLogDebug)
            {
                int retries = 3;
                // The post-decrement test passes for 3, 2, 1 and 0, giving four attempts; after
                // the last failure the line is silently dropped.
                while (retries-- >= 0)
                {
                    try
                    {
                        File.AppendAllLines(ConsoleLogPath, new[] { $"{DateTime.Now:dd/MM/yyyy HH:mm:ss.ffff} {that.GetHashCode()} : {that.GetType().Name}.{caller}() {message}" });
                    }
                    catch (Exception)
                    {
                        Task.Delay(100).Wait();
                        continue;
                    }
                    break;
                }
            }
        }
    }
}
