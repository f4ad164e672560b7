using MvvmCross.Platforms.Wpf.Views;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Base of the pages and dialog bodies: MainView.PresentInRegion tells the outgoing page NavigatingFrom and the
    /// incoming one NavigatingTo, which reach the overridable OnNavigatingFrom/OnNavigatingTo.
    /// </summary>
    public class BasePageView : MvxWpfView, IMvxPageView
    {
        public void NavigatingFrom()
        {
            OnNavigatingFrom();
        }

        public void NavigatingTo()
        {
            OnNavigatingTo();
        }

        protected virtual void OnNavigatingFrom()
        {
        }

        protected virtual void OnNavigatingTo()
        {
        }
    }
}
