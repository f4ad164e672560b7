using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices.Events;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.Stores.IO;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.ViewModels.Settings.CardConfiguration;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Reflection;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.ConfigurationEditor;

/// <summary>
/// Represents a view model to a physical Slot which contains a Card on the device.
/// </summary>
[DebuggerDisplay("{Number} {AllowedCardCategories} {Slot.FullName} {Card.FullName}")]
public class SlotViewModel : BaseViewModel
{
	/// <summary>
	/// gets or sets whether this Slot is excluded from the rules that determine the user experience.
	/// </summary>
	public bool ExcludedFromRules { get; set; }

	/// <summary>
	/// Gets or sets the slot number this instance represents.
	/// </summary>
	public int Number => Slot.Number;

	private AllowedCardCategory _allowedCardCategories;

	private bool _hasDuplicateModuleError;

	private MvxSubscriptionToken? _moduleStatusUpdateMessageToken;

	/// <summary>
	/// Gets a value indicating if the card assigned to this slot meets this slots requirement for allowed cards.
	/// </summary>
	public bool HasError => HasDuplicateModuleError || HasLegacyModuleError || (AllowedCardCategories != AllowedCardCategory.None && (AllowedCardCategories & Card.AllowedCardCategory) == 0);

	private bool _hasLegacyModuleError;

	public bool ModuleHasError => Card.ModuleHasError;

	/// <summary>
	/// Gets the error message to display if this slot has an error.
	/// </summary>
	public string ErrorMessage
	{
		get
		{
			// The duplicate error takes priority over the legacy error, and the category message
			// is shown only when neither is set.
			if (HasDuplicateModuleError)
			{
				return "Card can only be used once";
			}

			if (HasLegacyModuleError)
			{
				return "Cards can't be used together";
			}

			return "Card Type not allowed here!";
		}
	}



	/// <summary>
	/// Gets or sets the <see cref="Slot"/> this instance represents.
	/// </summary>
	public Slot Slot { get; set; }

	/// <summary>
	/// Gets or sets the card assigned to this slot.
	/// </summary>
	public Card Card
	{
		get => Slot.Card;
		set
		{
			// The card is stored on the underlying Slot, so the view model keeps no copy of its
			// own.
			Slot.Card = value;
			RaisePropertyChanged(nameof(Card));
			RaisePropertyChanged(() => HasError);
			RaisePropertyChanged(() => ErrorMessage);

			// Publishing here makes the editor page rebuild card data, apply rules and regenerate
			// the product code on every card change, including the first assignment in Start.
			Messenger?.Publish(new SlotCardChangedMesssage(this, Card));
		}
	}

	/// <summary>
	/// Gets or sets the allowed card categories that this slot allows.
	/// </summary>
	public AllowedCardCategory AllowedCardCategories
	{
		get => _allowedCardCategories;
		set
		{
			_allowedCardCategories = value;
			RaisePropertyChanged(nameof(AllowedCardCategories));
			RaisePropertyChanged(() => HasError);
			RaisePropertyChanged(() => ErrorMessage);
		}
	}

	/// <summary>
	/// Gets a value indicating that a new configuration is being created.
	/// </summary>
	public bool IsNewConfig { get; set; } = true;

	/// <summary>
	/// Gets the supported cards that can be installed in this slot based on the
	/// actual <see cref="Slot"/> the view model represents.
	/// </summary>
	public ObservableCollection<Card> SupportedCards { get; set; } = [];

	private bool _isEditable = true;

	/// <summary>
	/// Gets a value indicating that this instance can be modified.
	/// </summary>
	public bool IsEditable
	{
		get => _isEditable;
		set
		{
			_isEditable = value;
			RaisePropertyChanged(nameof(IsEditable));
		}
	}
	/// <summary>
	/// Gets or sets a value indicating if the version of the card assigned is allowed on
	/// the device for the configuration.
	/// </summary>
	public bool HasDuplicateModuleError
	{
		get => _hasDuplicateModuleError;
		set
		{
			_hasDuplicateModuleError = value;
			RaisePropertyChanged(nameof(HasDuplicateModuleError));
			RaisePropertyChanged(() => HasError);
			RaisePropertyChanged(() => ErrorMessage);
		}
	}

	/// <summary>
	/// Gets or sets a value indicating if the version of the card assigned is allowed on
	/// the device for the configuration.
	/// </summary>
	public bool HasLegacyModuleError
	{
		get => _hasLegacyModuleError;
		set
		{
			_hasLegacyModuleError = value;
			RaisePropertyChanged("HasLegacyModuleError");
			RaisePropertyChanged(() => HasError);
			RaisePropertyChanged(() => ErrorMessage);
		}
	}

	/// <summary>
	/// Called to open a configuration for the current selected card if any adjustments are 
	/// necessary for that card.
	/// </summary>
	[WCCommand("ConfigureCard")]
	public async Task ConfigureCard()
	{
		var vm = ObjectCreator.CreateAndStart<AvipCardSettingsViewModel>(new { Card });
		await InteractionService.ShowContentDialogAsync(vm);
	}

	[WCCommand("ManagePlayer", "CanManagePlayer")]
	public async Task ManagePlayer(object channelNummber)
	{
		// The command parameter arrives as an object and is parsed as an integer; a value that is
		// not a number throws.
		var channelNumber = int.Parse(channelNummber.ToString());

		// connector is null if no connector has this number or it is not a Media4KInputConnector.
		var connector = Card.GetConnectors().FirstOrDefault(i => i.Number == channelNumber) as Media4KInputConnector;

		var vm = ObjectCreator.CreateAndStart<ManagePlaylistsDialogViewModel>(new { channel = connector });
		await InteractionService.ShowContentDialogAsync(vm);
	}

	public bool CanManagePlayer => DeviceManagerService.DeviceContext.State.CanManagePlaylists;

	public override void Start()
	{
		if (IsNewConfig)
		{
			// NoCard sorts first and the other card types sort by name, so the empty choice leads
			// the list.
			var cards = (from c in GetType().Assembly.CreatableTypes()
						 .Inherits<Card>()
						 .Except(typeof(NullCard))
						 .DoesNotImplement<IVirtualCard>()
						 orderby c == typeof(NoCard) descending, c.Name
						 select c);
			foreach (var cardType in cards)
			{
				var card = ObjectCreator.Create(cardType, new { Slot.Configuration, Slot }) as Card;
				// Only card types allowed by the vendor setting are offered, plus NoCard, and
				// on-board cards are never offered.
				if (LocalStrings.Vendor_SupportedCardTypes.Contains(card.CardType) || card is NoCard)
				{
					if (!card.IsOnBoard)
					{
						SupportedCards.Add(card);
					}
				}
			}

			// The slot's existing card is replaced by the same-typed instance from SupportedCards
			// so that selection matches a list item; this throws if its type is not in the list.
			Card = SupportedCards.First(c => c.GetType() == Card.GetType());
		}

		_moduleStatusUpdateMessageToken = Messenger.Subscribe<ModuleStatusUpdateMessage>(OnModuleStatusChanged);
	}

	private void OnModuleStatusChanged(ModuleStatusUpdateMessage obj)
	{
		// Status updates for other cards are ignored; the match is by reference to the current
		// card.
		if(obj.Card == Card)
		{
			RaisePropertyChanged(nameof(ModuleHasError));
		}
	}

	protected override void OnDisposeManaged()
	{
		base.OnDisposeManaged();

		Messenger?.UnsubscribeGuarded(ref _moduleStatusUpdateMessageToken);
	}
}

public class SlotCardChangedMesssage(object sender, Card card) : MvxMessage(sender)
{

	public Card Card { get; private set; } = card;
}
