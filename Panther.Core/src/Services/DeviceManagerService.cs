/*
 * Creates the device context and offers two ways to reach a device: a direct connect followed by
 * login, or an interactive login. The interactive login shows a login dialog. If the user
 * confirms, it either shows a connect dialog or reads from the device directly, then records the
 * device among the recent devices and saves the settings.
 */
using MvvmCross.IoC;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.Dialogs;
using System.Threading.Tasks;
using Panther.Core.Contexts;
using Panther.Core.MVVM;
using Panther.Core.Providers;

namespace Panther.Core.Services
{
		public class DeviceManagerService : ObservableObject, IDeviceManagerService
		{
				[MvxInject]
				public IInteractionService InteractionService { get; set; }

				[MvxInject]
				public IApplicationService ApplicationService { get; set; }

				public DeviceManagerService() {
						DeviceContext = ObjectCreator.Create<DeviceContext>();
				}

				public DeviceContext DeviceContext { get; protected set; }

				public  async Task ConnectAsync(string host, string username, string password, bool isSecureConnection, bool checkCompatibility = true, bool isFirmwareUpdate = false)
				{
						// The connection has to exist before the login is attempted.
						await DeviceContext.State.ConnectAsync(host, isSecureConnection);
						await DeviceContext.State.LoginAsync(username, password, checkCompatibility, isFirmwareUpdate);
				}

				public async Task LoginAsync(string host, bool isSecureConnection)
				{
						var livm = ObjectCreator.CreateAndStart<LoginToDeviceDialogViewModel>(new { host, isSecureConnection });
						await InteractionService.ShowContentDialogAsync(livm);
						if (livm.Result == MessageDialogButtons.Affirmative)
						{
								var cdvm = ObjectCreator.CreateAndStart<ConnectToDeviceDialogViewModel>();
								// The connect dialog appears when CanSendAsync is true or when
								// Shift was held as the login dialog closed; otherwise the device
								// is read without a dialog.
								if (cdvm.CanSendAsync || (livm.ModifierKeys & ModifierKeys.Shift) == ModifierKeys.Shift)
								{
										await InteractionService.ShowContentDialogAsync(cdvm);
										if (cdvm.Result == MessageDialogButtons.Negative)
												await DeviceContext.State.DisconnectAsync(true, true);
								}
								else
										await cdvm.ReadAsync();
								// This runs after every confirmed login, including when the
								// connect dialog was declined and the device disconnected. The
								// description and model come from the device's configuration.
								ApplicationService.ApplicationSettings.RecentDevices.Add(new Model.RecentDevice(DeviceContext.Device.Configuration.SystemSettings.UnitDescription, DeviceContext.Device.Configuration.SystemSettings.ModelName, DeviceContext.Device.Configuration.SystemSettings.ModelNumber, livm.Host, System.DateTime.Now));
								ApplicationService.Save();
						}
				}
}
}
