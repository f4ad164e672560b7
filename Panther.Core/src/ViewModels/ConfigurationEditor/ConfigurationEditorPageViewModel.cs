/*
 * Builds one configuration view model per supported device model on a background thread while a
 * progress dialog is shown, then selects the first one. It then handles slot card change messages
 * by rebuilding the card data and recomputing rules, product code and power usage on the current
 * configuration. Accepting asks before disconnecting from a connected device, completes the
 * configuration and loads it into the configuration service and the device, then navigates by user
 * role. Leaving the page removes the message subscription.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Configurations;
using Panther.Core.Model.Cards;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Dialogs;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.ConfigurationEditor;

/// <summary>
/// Creates a new device configuration and optionally loads this configuration
/// into the device the application is currently connected to.
/// </summary>
public class ConfigurationEditorPageViewModel : BasePageViewModel
{
	private IConfigurationViewModel? _current;
	private MvxSubscriptionToken? _slotCardChangedMesssageToken;

	public ConfigurationEditorPageViewModel()
	{
	}


	public override void Start()
	{
		// The task is not awaited, so Start returns while Configurations is still empty and
		// Current is still null.
		StartAsync();
	}

	private async Task StartAsync()
	{
		using (var progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
		{
			progress.Title = "Configuration Editor";
			progress.Message = "Creating your device configurations.";
			progress.Status = "Please wait...";
			InteractionService.ShowProgressDialog(progress);

			await AddConfigurationAsync<VPS10ViewModel>(new VPS10ConfigurationFactory());
			await AddConfigurationAsync<VPS7ViewModel>(new VPS7ConfigurationFactory());
		}

		// This runs after the progress dialog is disposed, once both models have been created;
		// First throws if Configurations is empty.
		Current = Configurations.First();

		// The subscription is made after Current is set, so the handler always has a configuration
		// to work on. Card changes published while the slot view models start up are not handled
		// here.
		_slotCardChangedMesssageToken = Messenger.SubscribeOnMainThread<SlotCardChangedMesssage>(DoSlotCardChanged);
	}

	protected override void OnNavigatingFrom()
	{
		Messenger?.UnsubscribeGuarded(ref _slotCardChangedMesssageToken);

		base.OnNavigatingFrom();
	}

	private async Task AddConfigurationAsync<T>(IConfigurationFactory factory)
		where T : IConfigurationViewModel
	{
		// Creation and Start run on a thread-pool thread; the collection is only updated after the
		// await.
		var vm = await Task.Run(() => (T)ObjectCreator.CreateAndStart(typeof(T), new { ConfigurationFactory = factory }));
		Configurations.Add(vm);
	}

	private string _configurationName = "New Configuration";
	public string ConfigurationName
	{
		get => _configurationName;
		set
		{
			SetProperty(ref _configurationName, value);
			// Assumes Current is non-null; the name is also copied again on accept.
			Current.Configuration.Name = _configurationName;
		}
	}

	public ObservableCollection<IConfigurationViewModel> Configurations { get; } = [];

	public IConfigurationViewModel? Current
	{
		get => _current;
		set
		{
			UsageReporting.ReportUsage("ConfigurationEditor_ModelChanged", value?.Name);
			SetProperty(ref _current, value);
			// HasError reads from Current, so it must be re-raised whenever the selection changes.
			RaisePropertyChanged(nameof(HasError));
		}
	}

	/// <summary>
	/// With no configuration selected this reports an error.
	/// </summary>
	public bool HasError => Current?.SlotViewModels.Any(s => s.HasError) ?? true;

	private readonly CardFactory _cardFactory = new();
	private void DoSlotCardChanged(SlotCardChangedMesssage obj)
	{
		UsageReporting.ReportUsage("ConfigurationEditor_CardSlotChanged", obj?.Card?.Slot.ToString());

		// The card data is rebuilt first because the rule, product code and power steps below run
		// on the configuration after it.
		obj.Card.Slot.Carddata = _cardFactory.CreateCardData(Current.Configuration.ModelBuilder, obj.Card);

		Current.ApplyRules();
		Current.GenerateProductCode();
		Current.GeneratePowerUsageWatts();

		RaisePropertyChanged(nameof(HasError));
	}

	[WCCommand("Accept")]
	public async Task AcceptNewConfiguration()
	{
		UsageReporting.ReportUsage("ConfigurationEditor_AcceptNewConfiguration", Current?.Name ?? string.Empty);

		if (DeviceManagerService.DeviceContext.State.CanDisconnectAsync)
		{
			var response = await InteractionService.ShowContentDialogAsync("Create New Configuration", "Creating your new configuration requires disconnecting from the connected device.\n\nDo you want to disconnect and create a new configuration?", MessageDialogOptions.AffirmativeAndNegative, new DialogSettings()
			{
				AffirmativeButtonText = "Yes, create configuration",
				NegativeButtonText = "No"
			});

			// Declining leaves the device connected and the configuration unchanged.
			if (response == MessageDialogButtons.Negative)
			{
				return;
			}

			await DeviceManagerService.DeviceContext.State.DisconnectAsync(shouldNotify: false, shouldLogout: false);
		}


		Current.Configuration.Name = ConfigurationName;
		Current.Accepted();

		var systemSettings = Current.Configuration.SystemSettings;
		ProductService.SetupFor(systemSettings.ModelNumber);

		Current.Configuration.LoadingComplete();

		await ConfigurationService.LoadAsync(Current.Configuration as Devices.DeviceConfiguration);
		try
		{
			await DeviceManagerService!.DeviceContext.State.LoadConfigurationAsync(ConfigurationService.Configuration);
		}
		catch
		{
		}

		// The landing page depends on the current user role of the configuration that was just
		// loaded.
		await NavigationService.Navigate(ProductService.GetLandingPageForUserRole(ConfigurationService.Configuration.Security.CurrentUserRole));

	}

	[WCCommand("Cancel")]
	public void CancelNewConfiguration()
	{
		UsageReporting.ReportUsage("ConfigurationEditor_CancelNewConfiguration", string.Empty);
		NavigationService.Navigate<HomePageViewModel>();
	}
}
