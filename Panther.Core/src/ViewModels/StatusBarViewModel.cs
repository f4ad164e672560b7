using System;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels
{
    /// <summary>
    ///     The status bar view model.
    /// </summary>
    public class StatusBarViewModel : BaseViewModel
    {
        /// <summary>
        ///     Starts this instance.
        /// </summary>
        public override void Start()
        {
            base.Start();
            // The returned task is not awaited, so Start returns before the check ends and its
            // exceptions are never seen here.
            Application.CheckDesktopResolutionAsync();

        }

        /// <summary>
        /// Open Console View
        /// </summary>
        /// <returns> The Task of operation. </returns>
        [WCCommand]
        public Task OpenConsoleView()
        {
            // Returns the navigation task so the command can await it.
            return NavigationService.Navigate<ConsoleViewModel>();
        }
    }
}
