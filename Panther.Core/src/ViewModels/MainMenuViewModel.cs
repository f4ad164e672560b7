/*
 * Drives the menu header: it keeps track of the page on screen, enables the wall editor and
 * dashboard only while a non-blank configuration is loaded, and holds the flags for the standby
 * confirmation and the help chooser. Start subscribes to page and configuration change messages on
 * the main thread. Navigation commands go through NavigateToViewModel, which stays put if the
 * target type is already shown and asks the current page for permission before leaving it.
 */
using Panther.Core.Devices.Events;
using Panther.Core.MVVM;
using Panther.Core.Resources;
using Panther.Core.Services;
using System;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.ViewModels;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.ViewModels.ConfigurationEditor;

namespace Panther.Core.ViewModels
{
    public class MainMenuViewModel : BaseViewModel
    {
        #region Constructors

        public MainMenuViewModel()
        {
        }

        #endregion
        #region CurrentPage

        private IMvxPageViewModel _currentPage = null;

        /// <summary>
        /// Set from PageChangedMesssage. NavigateToViewModel reads it and assumes it holds a page.
        /// </summary>
        public IMvxPageViewModel CurrentPage
        {
            get => _currentPage;

            set
            {
                // Change notification is raised even when the same page is assigned again.
                _currentPage = value;
                RaisePropertyChanged(() => CurrentPage);
            }
        }
        #endregion
        #region ShowConfirmStandby

        private bool _showConfirmStandby = false;

        /// <summary>
        /// Gets the ShowConfirmStandby property.
        /// </summary>
        public bool ShowConfirmStandby
        {
            get
            {
                return _showConfirmStandby;
            }

            /// <summary>
            /// Sets the ShowConfirmStandby property.
            /// </summary>
            set
            {
                _showConfirmStandby = value;
                RaisePropertyChanged(() => ShowConfirmStandby);
            }
        }

        #endregion
        #region ShowChooseHelp

        private bool _showChooseHelp = false;

        /// <summary>
        /// Gets the ShowChooseHelp property.
        /// </summary>
        public bool ShowChooseHelp
        {
            get
            {
                return _showChooseHelp;
            }

            /// <summary>
            /// Sets the ShowChooseHelp property.
            /// </summary>
            set
            {
                _showChooseHelp = value;
                RaisePropertyChanged(() => ShowChooseHelp);
            }
        }

        #endregion

        /// <summary>
        /// Tokens are kept in fields because the MvvmCross messenger holds subscriptions weakly by
        /// default.
        /// </summary>
        MvxSubscriptionToken _pageChangedMesssageMessageToken;
        MvxSubscriptionToken _configurationChangedMessageToken;

        #region IsBlank

        /// <summary>
        /// Gets the IsBlank property.
        /// </summary>
        public bool IsBlank
        {
            // Starts true, so the wall editor and dashboard commands stay disabled until a
            // non-blank configuration is reported. The private setter raises no notification of
            // its own.
            get;
            private set;
        } = true;


        #endregion

        public override void Start()
        {
            _pageChangedMesssageMessageToken = this.Messenger.SubscribeOnMainThread<PageChangedMesssage>(DoPageChanged);
            _configurationChangedMessageToken = this.Messenger.SubscribeOnMainThread<ConfigurationChangedMesssage>(DoConfigurationChanged);
        }

        private void DoPageChanged(PageChangedMesssage obj)
        {
            CurrentPage = obj.Page;
        }

        void DoConfigurationChanged(ConfigurationChangedMesssage message)
        {
            IsBlank = message.Configuration.IsBlank;

            // Needed because IsBlank raises nothing by itself, and CanExecuteGoWallEditor and
            // CanExecuteGoDashboard derive from it.
            RaiseAllPropertiesChanged();
        }

        [WCCommand("ToggleStandbyMode")]
        public void ToggleStandbyMode()
        {
            UsageReporting.ReportUsage("Header_ToggleStandbyMode", "");

            if (DeviceManagerService.DeviceContext.Device.Configuration.SystemSettings.StandbyMode == StandbyMode.Off)
            {
                // toggling back to off by user won't trigger the property change event
                // which we use to update the text on the button
                DeviceManagerService.DeviceContext.Device.Configuration.SystemSettings.RaisePropertyChanged("StandbyMode");

                // Standby is not entered here; the view shows a confirmation, and EnterStandby
                // does the actual switch.
                ShowConfirmStandby = true;
            }
            else
            {
                UsageReporting.ReportUsage("Header_ToggleStandbyMode_ExitStandby", "");
                // Not awaited; the command returns before the device leaves standby.
                DeviceManagerService.DeviceContext.State.ExitStandbyAsync().Forget();
            }
        }

        [WCCommand("EnterStandby")]
        public void EnterStandby()
        {
            UsageReporting.ReportUsage("Header_ToggleStandbyMode_EnterStandby", "");

            // Closes the confirmation before the standby request is sent, and that request is not
            // awaited.
            ShowConfirmStandby = false;

            DeviceManagerService.DeviceContext.State.EnterStandbyAsync().Forget();
        }


        [WCCommand("GoHome")]
        public async Task GoHome()
        {
            UsageReporting.ReportUsage("Header_ShowHome", "");

            await NavigateToViewModel<HomePageViewModel>();
        }


        [WCCommand("GoWallEditor", "CanExecuteGoWallEditor")]
        public async Task GoWall()
        {
            UsageReporting.ReportUsage("Header_ShowWallEditor", "");

            await NavigateToViewModel<WallEditorPageViewModel>();
        }

        public bool CanExecuteGoWallEditor
        {
            get { return !IsBlank; }
        }



        [WCCommand("GoDashboard", "CanExecuteGoDashboard")]
        public async Task GoDashboard()
        {
            UsageReporting.ReportUsage("Header_ShowDashboard", "");

            await NavigateToViewModel<IDashboardPageViewModel>();
        }

        public bool CanExecuteGoDashboard
        {
            get { return !IsBlank; }
        }


        [WCCommand("GoDebug")]
        public async Task GoDebug()
        {
            UsageReporting.ReportUsage("Header_ShowDebug", "");

            await NavigateToViewModel<DebugPageViewModel>();
        }

        [WCCommand("OpenConsoleView")]
        public Task OpenConsoleView()
        {
            // Navigates without a usage report and without the current-page check of
            // NavigateToViewModel.
            return NavigationService.Navigate<ConsoleViewModel>();
        }

        [WCCommand("GoSettings")]
        public async Task GoSettings()
        {
            UsageReporting.ReportUsage("Header_ShowSettings", "");

            await NavigateToViewModel<SettingsPageViewModel>();
        }


        [WCCommand("GoHelp")]
        public void GoHelp()
        {
            UsageReporting.ReportUsage("Header_ShowHelp", "");

            ShowChooseHelp = true;
        }

        [WCCommand("GoHelpCALICOCS")]
        public void GoHelpCALICOCS()
        {
            UsageReporting.ReportUsage("Header_ShowHelp_CALICOCS", "");

            // Hides the help chooser opened by GoHelp, then opens the link string from the
            // resources.
            ShowChooseHelp = false;
            Mvx.IoCProvider.Resolve<IApplicationService>().Open(LocalStrings.VP_VisitHelp_Home);
        }

        /// <summary>
        /// IsAssignableFrom also matches derived and implementing types. If the current page
        /// implements IDashboardPageViewModel, GoDashboard therefore only re-raises properties.
        /// CanNavigateFromAsync is awaited first, and if it throws, Navigate is skipped.
        /// </summary>
        async Task NavigateToViewModel<TViewModel>() where TViewModel : IMvxViewModel
        {
            // Never navigate away from our current view.
            if (typeof(TViewModel).IsAssignableFrom(CurrentPage.GetType()))
            {
                await RaiseAllPropertiesChanged();
                return;
            }

            try
            {
                await CurrentPage.CanNavigateFromAsync();

                await NavigationService.Navigate<TViewModel>();
            }
            catch
            {
                // We cannot navigate away. So set the properties to bring us back to our current page.
                await RaiseAllPropertiesChanged();
            }
        }
    }

}
