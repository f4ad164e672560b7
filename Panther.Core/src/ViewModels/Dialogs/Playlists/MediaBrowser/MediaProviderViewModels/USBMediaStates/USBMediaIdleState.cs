/*
 * Resting state of USB browsing; with no initializer, USBMediaState reports the enum's default
 * value. One constructor reuses a prior state's context, and the other takes a context directly,
 * as Create does.
 */
using Panther.Core.Model.Playlists.MediaBrowser;
using Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;

namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaProviderViewModels.USBMediaStates
{
    public class USBMediaIdleState : USBMediaStateBase
    {
        public override USBMediaState USBMediaState { get; }

        public USBMediaIdleState(USBMediaStateBase state) : base(state.USBMediaContext)
        {

        }

        public USBMediaIdleState(USBMediaContext context) : base(context)
        {
        }
    }
}
