/*
 * Messenger payloads for the shell. MainMenuViewModel takes CurrentPage from the page change
 * message, and MainViewModel takes IsBusy from the busy change message.
 */
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.ViewModels
{
    public class PageChangedMesssage : MvxMessage
    {
        public PageChangedMesssage(object sender, IMvxPageViewModel page) : base(sender)
        {
            Page = page;
        }

        public IMvxPageViewModel Page { get; private set; }
    }

    public class IsBusyChangedMesssage : MvxMessage
    {
        public IsBusyChangedMesssage(object sender, bool isBusy) : base(sender)
        {
            IsBusy = isBusy;
        }

        public bool IsBusy { get; private set; }
    }
}
