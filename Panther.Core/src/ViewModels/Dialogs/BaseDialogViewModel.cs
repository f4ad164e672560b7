using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using System;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Dialogs
{
    /// <summary>
    /// Base for dialog view models: holds title, help link and dialog settings, and listens for
    /// device disconnects while started.
    /// </summary>
    public class BaseDialogViewModel : BasePageViewModel
    {
        public string HelpPagePath { get; set; } = "";
        public string _title;
        public DialogSettings Settings { get; set; } = new DialogSettings();

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        private bool _showButtons = true;
        private bool _showHelp;
        private MvxSubscriptionToken _deviceDisconnectedWithReasonMessageToken;


        public bool ShowHelp
        {
            // Help shows only when both this dialog and the current vendor allow it; setting it
            // changes only the dialog's own flag.
            get => _showHelp && VendorService.Vendor.ShowHelp;
            set => SetProperty(ref _showHelp, value);
        }

        public bool ShowButtons
        {
            get => _showButtons;
            set => SetProperty(ref _showButtons, value);
        }

        public override void Start()
        {
            base.Start();
            // The token is kept so the subscription can be released on dispose; main-thread
            // delivery lets handlers touch bound properties.
            _deviceDisconnectedWithReasonMessageToken = Messenger.SubscribeOnMainThread<Contexts.DeviceStates.DeviceDisconnectedWithReasonMessage>(DoDeviceDisconnected);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        protected override void OnDisposeManaged()
        {
            base.OnDisposeManaged();
            // The messenger may be null here, so the null-conditional avoids a throw during
            // dispose.
            Messenger?.UnsubscribeGuarded(ref _deviceDisconnectedWithReasonMessageToken);
        }

        private void DoDeviceDisconnected(Contexts.DeviceStates.DeviceDisconnectedWithReasonMessage obj)
        {
            OnDeviceDisconnect(obj);
        }

        /// <summary>
        /// Hook for subclasses; the base does nothing with the disconnect message.
        /// </summary>
        public virtual void OnDeviceDisconnect(Contexts.DeviceStates.DeviceDisconnectedWithReasonMessage obj)
        {
        }
        [WCCommand(CommandStrings.GoHelp)]
        public void GoHelp()
        {
            // Usage is reported before and after opening, so the second report carries whatever
            // the open call returned.
            UsageReporting.ReportUsage(UsageReportingStrings.Dialog_ShowHelp, "");
            var applicationService = MvvmCross.Mvx.IoCProvider.Resolve<Core.Services.IApplicationService>();
            string usageData = applicationService.Open(HelpPagePath);
            UsageReporting.ReportUsage(UsageReportingStrings.Dialog_ShowHelp_Opened, usageData);
        }

    }
    /// <summary>
    /// A base view model for show dialogs.
    /// </summary>
    /// <typeparam name="TResult">The type of the result returned when the dialog is converted.</typeparam>
    public class BaseDialogViewModel<TResult> : BaseDialogViewModel
        where TResult : struct
    {
        /// <summary>
        /// Created once per instance, so a dialog completes only once; later completions are
        /// ignored by TrySet.
        /// </summary>
        private TaskCompletionSource<TResult> _completedTCS = new TaskCompletionSource<TResult>();

        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        /// <value>The result.</value>
        public TResult Result { get; set; }

        public bool _isActive = true;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is active.
        /// </summary>
        /// <value><c>true</c> if this instance is active; otherwise, <c>false</c>.</value>
        public bool IsActive
        {
            get => _isActive;
            set => SetProperty(ref _isActive, value);
        }

        /// <summary>
        /// Cancelling makes any awaiter of WaitForCompletionAsync see a canceled task instead of a
        /// result.
        /// </summary>
        public override void OnDeviceDisconnect(Contexts.DeviceStates.DeviceDisconnectedWithReasonMessage obj)
        {
            base.OnDeviceDisconnect(obj);
            if(Settings.CloseOnDisconnect)
            {
                _completedTCS?.TrySetCanceled();
            }
        }

        /// <summary>
        /// Waits for conversion to the result type asynchronously.
        /// </summary>
        /// <returns>The result asynchronously.</returns>
        public Task<TResult> WaitForCompletionAsync()
        {
            // The fallback to Result applies only if the completion source is null.
            return _completedTCS?.Task ?? Task.FromResult(Result);
        }

        /// <summary>
        /// Convert the dialog to a result.
        /// </summary>
        /// <param name="result">The result to complete the dialog with.</param>
        public void Completed(TResult result)
        {
            // Deactivate and store the result before completing, so continuations of the awaited
            // task already see both.
            IsActive = false;
            Result = result;
            _completedTCS.TrySetResult(result);
        }
    }
}
