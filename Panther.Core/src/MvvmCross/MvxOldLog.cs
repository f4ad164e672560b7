using System;

namespace MvvmCross
{
    /// <summary>
    /// Tagged log lines in the old trace layout ("tag:Level     : message"), written to the
    /// trace listeners, where the debugger and any attached log pick them up. The tagged forms
    /// also read as "tag".TaggedTrace(message).
    /// </summary>
    public static class MvxOldLog
    {
        public static void TaggedTrace(this string tag, string message, Exception exception = null)
        {
            Write(MvxLogLevel.Trace, tag, message, exception);
        }

        public static void TaggedInfo(this string tag, string message, Exception exception = null)
        {
            Write(MvxLogLevel.Trace, tag, message, exception);
        }

        public static void TaggedWarning(this string tag, string message, Exception exception = null)
        {
            Write(MvxLogLevel.Warn, tag, message, exception);
        }

        public static void TaggedError(this string tag, string message, Exception exception = null)
        {
            Write(MvxLogLevel.Error, tag, message, exception);
        }

        public static void Trace(string message)
        {
            Write(MvxLogLevel.Trace, "", message, null);
        }

        public static void Error(string message, Exception exception = null)
        {
            Write(MvxLogLevel.Error, "", message, exception);
        }

        private static void Write(MvxLogLevel level, string tag, string message, Exception exception)
        {
            var line = string.Format("{0,3}:{1,-10}: {2}", tag, level, message);
            if (exception != null)
            {
                line += Environment.NewLine + exception;
            }

            System.Diagnostics.Trace.WriteLine(line);
        }
    }
}
