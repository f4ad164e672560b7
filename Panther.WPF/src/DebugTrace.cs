/*
 * Implements the MvvmCross trace interface without producing output: the formatting overload
 * builds a prefixed line and passes it to the plain string overload, which, like the lazy Func
 * overload, is empty.
 */
using System;
using MvvmCross.Platform.Platform;

namespace Panther.WPF
{
    public class DebugTrace : IMvxTrace
    {
        public void Trace(MvxTraceLevel level, string tag, Func<string> message)
        {
        }

        public void Trace(MvxTraceLevel level, string tag, string message)
        {
        }

        public void Trace(MvxTraceLevel level, string tag, string message, params object[] args)
        {
            try
            {
                // skip MvvmCross messages to prevent debug output spam
                if (tag == "mvx") return;

                // Without arguments the message is not formatted, so literal braces in it do not
                // throw.
                if (args.Length != 0)
                {
                    message = string.Format(message, args);
                }
                Trace(level, tag, Prefix(level, tag) + message);
            }
            catch (FormatException)
            {
                Trace(MvxTraceLevel.Error, tag, "Exception during trace of {0} {1}", level, message);
            }
        }

        private static string Prefix(MvxTraceLevel level, string tag)
        {
            // The tag is right-aligned in 3 columns and the level left-aligned in 10: tag "ui"
            // with level Error gives " ui:Error     : ".
            return string.Format("{0,3}:{1,-10}: ", tag, level);
        }
    }
}
