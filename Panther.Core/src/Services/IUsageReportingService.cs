/*
 * Usage reporting contract: session start and end, plus feature usage with an optional message.
 */
namespace Panther.Core.Services
{
    public interface IUsageReportingService
    {
        void SessionStarted();

        void SessionEnded();

        void ReportUsage(string featureID, string message = "");
    }
}
