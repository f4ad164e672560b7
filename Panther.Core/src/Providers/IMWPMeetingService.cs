/*
 * Meeting service contract holding a MeetingContext, with initialise and cleanup calls.
 */
using Panther.Core.Configurations;
using Panther.Core.Contexts;

namespace Panther.Core.Providers
{
    public interface IMWPMeetingService 
    {
        MeetingContext MeetingContext { get; set; }
        void Cleanup();
        void Initialise();
    }
}
