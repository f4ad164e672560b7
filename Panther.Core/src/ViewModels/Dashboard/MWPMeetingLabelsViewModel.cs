/*
 * Two commands publish a RequestLabelsMessage carrying LabelsShow.Yes or LabelsShow.No, so labels
 * are switched on or off by whatever subscribes to that message.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Contexts;

namespace Panther.Core.ViewModels.Dashboard
{
    public class MWPMeetingLabelsViewModel : BaseViewModel
    {
        [WCCommand]
        public void RequestLabelsOn()
        {
            Messenger.Publish(new RequestLabelsMessage(this, Model.LabelsShow.Yes));
        }

        [WCCommand]
        public void RequestLabelsOff()
        {
            Messenger.Publish(new RequestLabelsMessage(this, Model.LabelsShow.No));
        }
    }
}
