/*
 * Debug page that forwards its commands to IDebugService and keeps its bindings current by raising
 * all property changes whenever the device context changes.
 */
using System.Threading.Tasks;
using MvvmCross.IoC;
using Panther.Core.Services.Debugging;
using Panther.Core.Devices;
using Panther.Core.Model;
using System.ComponentModel;

namespace Panther.Core.ViewModels
{
    public class DebugPageViewModel : BasePageViewModel
	{
        [MvxInject]
		public IDebugService DebugService { get; set; }

		public DebugPageViewModel()
		{
		}

        public override void Start()
        {
            // Start subscribes and OnNavigatingFrom unsubscribes, so the handler is attached only
            // between those two calls.
            DeviceManagerService.DeviceContext.PropertyChanged += DeviceContext_PropertyChanged;
        }

        protected override void OnNavigatingFrom()
        {
            DeviceManagerService.DeviceContext.PropertyChanged -= DeviceContext_PropertyChanged;
        }

        private void DeviceContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Raising every property also refreshes CanExecutePull, which the pull-related
            // commands use to decide whether they can run.
            RaiseAllPropertiesChanged();
        }

        [WCCommand("PullRepeat", nameof(CanExecutePull))]
        public async Task PullRepeat()
        {
			DebugService.PullRepeatAsync();
        }

		[WCCommand("ConnectPullRepeat")]
		public async Task ConnectPullRepeat()
		{
			DebugService.ConnectPullRepeatAsync();
		}

		[WCCommand("SendPropertyChanges", nameof(CanExecutePull))]
		public async Task SendPropertyChanges()
		{
			DebugService.SendPropertyChangesAsync();
		}

		[WCCommand("ExecuteScript")]
		public async Task ExecuteScript()
		{
			DebugService.ExecuteScriptAsync();
		}

		/// <summary>
		/// Read from the device context state on each access, with no cached value.
		/// </summary>
		public bool CanExecutePull => DeviceManagerService.DeviceContext.State.CanPullAsync;

		[WCCommand("Cancel")]
		public async Task Cancel()
		{
			DebugService.Cancel();
		}
	}
}
