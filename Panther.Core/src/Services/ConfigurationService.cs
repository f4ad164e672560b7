/*
 * Owns the current device configuration, and loads, replaces, and saves it. The Configuration
 * setter closes the previous configuration, publishes a changing message, raises a property
 * change, refreshes the editor limits, and publishes a changed message, in that order. Both
 * messages carry the new value. Loading from a file identifies the model, checks that the
 * connected device is compatible, sets up the product, and builds a fresh configuration and
 * serializer. It then switches to a blank configuration, checks the checksum with the user, loads
 * the file, records it as a recent file, accepts changes, and makes the result current. The
 * editor's text zoom and centre-cross size depend on the pixel mode and are reset whenever a
 * mode-change message arrives.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Configurations;
using Panther.Core.Devices;
using Panther.Core.Devices.Scoping;
using Panther.Core.Extensions;
using Panther.Core.Helpers;
using Panther.Core.MVVM;
using Panther.Core.Providers;
using Panther.Core.Stores.IO;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.Core.Services
{
		public class ConfigurationService : ObservableObject, IConfigurationService
		{
        const int PhysicalCenterCrossSize = 4000;
				const int PixelCenterCrossSize = 400;
				const int PixelEditorMaxTextZoom = 12;
				const int PhysicalEditorMaxTextZoom = 38;

				DeviceConfiguration _configuration;
				IMvxMessenger _messenger;
				IFileStore _fileStore;
				IInteractionService _interactionService;
				IApplicationService _applicationService;
				IProductService _productService;
				IDeviceManagerService _deviceManagerService;
				MvxSubscriptionToken _editorPixelModeChangedMessageToken;

				public DeviceConfiguration Configuration {
						get => _configuration;
						set {
								// The outgoing configuration is closed before the field changes,
								// so subscribers to the messages below never see it as current.
								_configuration?.Close();
								_configuration = value;
								_messenger?.Publish(new ConfigurationChangingMesssage(this, Configuration));
								RaisePropertyChanged(() => Configuration);
								SetEditorDefaults();
								_messenger?.Publish(new ConfigurationChangedMesssage(this, Configuration));
						}
				}

				public ConfigurationService(IMvxMessenger messenger, IFileStore fileStore, IInteractionService interactionService, IApplicationService applicationService, IProductService productService, IDeviceManagerService deviceManagerService)
				{
						// NOTE, WE EXPECT NON OF THE SERVICES ARE NULL
						_messenger = messenger;
						_fileStore = fileStore;
						_interactionService = interactionService;
						_applicationService = applicationService;
						_productService = productService;
						_deviceManagerService = deviceManagerService;
						// The token is kept in a field so the pixel-mode subscription stays alive
						// for the life of the service.
						_editorPixelModeChangedMessageToken = _messenger.Subscribe<EditorPixelModeChangingMessage>(OnEditorPixelModeChanged);
						// The editor limits are set before any configuration exists, which needs
						// _applicationService to be non-null already.
						SetEditorDefaults();

						// This call is not awaited, so the constructor returns before the blank
						// configuration is built and Configuration can be null until then.
						LoadBlankAsync();
				}

				void OnEditorPixelModeChanged(EditorPixelModeChangingMessage obj)
				{
						SetEditorDefaults();
				}

				void SetEditorDefaults()
				{
						// Only PixelMode.Canvas selects the pixel limits; every other mode selects
						// the physical ones.
						if (_applicationService.ApplicationSettings.EditorPixelMode == PixelMode.Canvas)
						{
								EditorMaxTextZoom = PixelEditorMaxTextZoom;
								CenterCrossWidth = PixelCenterCrossSize;
						}
						else // is physical
						{
								EditorMaxTextZoom = PhysicalEditorMaxTextZoom;
								CenterCrossWidth = PhysicalCenterCrossSize;
						}
				}

				public async Task LoadBlankAsync()
				{
						// If a blank configuration is already current, nothing is rebuilt.
						if (Configuration?.IsBlank == true)
								return;

						IConfiguration configuration = null;
						// The factory runs on the thread pool, and the setter, with its messages,
						// runs after the await.
						await Task.Run(() =>
						{
								configuration = new VPS10ConfigurationFactory().Create();
								configuration.Name = "BlankConfiguration";
						});
						// If the factory returns a configuration that is not a
						// DeviceConfiguration, the cast yields null and Configuration becomes
						// null.
						Configuration = configuration as DeviceConfiguration;
				}

				public async Task LoadAsync(DeviceConfiguration configuration)
				{
						Configuration = configuration;
						// The product is notified after the setter has published its messages.
						_productService.Product.ConfigurationLoaded(configuration);
				}

				public async Task LoadAsync(string filename, IProgress<string> progress)
				{
						try
						{
								// One stream serves identification, the checksum check, and the
								// load, so its position must be reset between reads.
								using (var s = _fileStore.OpenFileRead(filename))
								{
										var dcs = ObjectCreator.Create<DeviceConfigurationSerializer>();
										progress.Report("Identifying");
										var modelNumber = await dcs.IdentifyAsync(s, CancellationToken.None);
										await _deviceManagerService.DeviceContext.State.CheckDeviceCompatibilityWithAsync(modelNumber);

										_productService.SetupFor(modelNumber);

										// The generic serializer is used only to identify the
										// model; the product-specific one created here does the
										// check and the load.
										var configuration = _productService.Product.CreateConfiguration() as DeviceConfiguration;
										dcs = _productService.Product.CreateFileSerializer();
										dcs.Progress = progress;
										using (new SuspendUndoCapturing(configuration))
										{
												configuration.FileName = filename;
												progress.Report("Teardown...");
												await Task.Delay(PixelCenterCrossSize);
												// The current configuration is replaced by a blank
												// one, closing the old one through the setter,
												// before the file is checked. If the user cancels,
												// the blank configuration remains current.
												await LoadBlankAsync();
												progress.Report("Checking");
												var isValid = await dcs.CheckAsync(s, CancellationToken.None);
												// A null check result means no checksum and a false
												// one a checksum that does not match; either asks,
												// and choosing the negative button, which returns 0,
												// cancels the load.
												if (isValid == null && await _interactionService.ShowContentDialogAsync("Missing Checksum!", "The Checksum is missing so I will not be able to verify the file integrity.", MessageDialogOptions.AffirmativeAndNegative, new DialogSettings() { AffirmativeButtonText = "Continue anyway", NegativeButtonText = "No, thanks" }) == 0)
														throw new OperationCanceledException();
												if (isValid == false && await _interactionService.ShowContentDialogAsync("Invalid Checksum!", "The Checksum does not match, so the file may have been changed or be corrupt.", MessageDialogOptions.AffirmativeAndNegative, new DialogSettings() { AffirmativeButtonText = "Continue anyway", NegativeButtonText = "No, thanks" }) == 0)
														throw new OperationCanceledException();

												// CheckAsync has read the stream, so it is rewound
												// before the real load.
												s.Position = 0;
												progress.Report("Loading...");
												await dcs.LoadAsync(configuration, s, CancellationToken.None);

												// This dialog is not awaited, so the load finishes
												// while the notice is still on screen.
												if (configuration.FixedWindowQuality)
														_interactionService.ShowContentDialogAsync("Migration Reduced Window Quality", $"We had to adjust the quality of some of the windows\nbased on the available resources.\n\nThe window numbers have not changed but please review each canvas.", MessageDialogOptions.Affirmative, new DialogSettings { AffirmativeButtonText = "Dismiss" }).Forget();
										}
										// The recent-file entry uses the name and model read from
										// the file.
										_applicationService.ApplicationSettings.RecentFiles.Add(new Model.RecentConfiguration(configuration.SystemSettings.ModelName, configuration.Name, filename, DateTime.Now));
										_applicationService.Save();
										// New file so set all states to unmodified
										configuration.AcceptChanges();
										await LoadAsync(configuration);
								}
						}
						catch (OperationCanceledException) { throw; }
						catch (Exception ex)
						{
								Mvx.IoCProvider.Resolve<ICrashLogger>()?.LogError(ex);
								await _interactionService.ShowContentDialogAsync("Unable to load configuration", "There was a problem trying to load the configuration from your file.\n\n" + ex.Message, MessageDialogOptions.Affirmative, new DialogSettings { AffirmativeButtonText = "Dismiss" });
								// Other failures are logged and shown to the user, then rethrown
								// so the caller still sees the failure.
								throw;
						}
				}

				public async Task SaveAsync(string filename)
				{
						var serializer = _productService.Product.CreateFileSerializer();
						serializer.Header.SoftwareVersionUsed = _applicationService.ApplicationVersion;
						if (_fileStore.FileExists(filename))
								_fileStore.FileCopy(filename, filename + ".bak", true);
						using (var s = _fileStore.OpenFileWrite(filename, true))
						{
								await serializer.SaveAsync(Configuration, s, CancellationToken.None);
						}
				}

				public int EditorMaxTextZoom { get; private set; }

				public int CenterCrossWidth { get; private set; }

				/// <summary>
				/// The centre cross is square, so its height always equals its width.
				/// </summary>
				public int CenterCrossHeight => CenterCrossWidth;
		}
}
