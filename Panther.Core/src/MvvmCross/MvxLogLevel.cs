/*
 * Three log levels with fixed values: Error 0, Trace 1, Warn 2.
 */
namespace MvvmCross
{
    public enum MvxLogLevel
    {
        Error = 0,
        Trace = 1,
        Warn = 2
    }
}
