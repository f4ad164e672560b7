using System;
using MvvmCross;

namespace Panther.Core.Services
{
    /// <summary>
    /// Writes each usage report to the trace log, stamped with the time since the session started.
    /// </summary>
    public class UsageReportingService : IUsageReportingService
    {
        private const string Tag = "Usage";
        private DateTime _sessionStart = DateTime.Now;

        public void SessionStarted()
        {
            _sessionStart = DateTime.Now;
            MvxOldLog.TaggedTrace(Tag, $"Session started {_sessionStart:O}");
        }

        public void SessionEnded()
        {
            MvxOldLog.TaggedTrace(Tag, $"Session ended after {DateTime.Now - _sessionStart}");
        }

        public void ReportUsage(string featureID, string message = "")
        {
            MvxOldLog.TaggedTrace(Tag, $"{DateTime.Now - _sessionStart} {featureID} {message}");
        }
    }
}
