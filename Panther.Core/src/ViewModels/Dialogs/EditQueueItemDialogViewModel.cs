/*
 * Lets the user edit one queue item's properties in a dialog. Start copies the item's duration,
 * path, retries, protocol, low-latency flag, encryption mode and key into bindable properties, and
 * OnAffirmativeAsync writes the edited values back and reports usage. The item is not touched
 * before the affirmative button runs, so cancelling leaves it as it was. While the dialog is open,
 * property-change messages from the same ActiveQueue refresh the bindings, which switches editing
 * off when this item becomes the queue's current index. ActiveQueueItem must be set before Start,
 * and disposing the dialog drops the messenger subscription.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Panther.Core.Model;
using Panther.Core.Model.Playlists;
using Panther.Core.MVVM;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs.Playlists;
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.ViewModels.Dialogs;

public class EditQueueItemDialogViewModel : MediaItemDialogViewModelBase<MessageDialogButtons>
{
    public IActiveQueueItem ActiveQueueItem { get; set; }
    public ActiveQueue ActiveQueue { get; set; }
    
    private string _itemPath;
    public string ItemPath
    {
        get { return _itemPath; }
        set
        {
            _itemPath = value;
            RaisePropertyChanged(() => ItemPath);
        }
    }

    private TimeSpan _itemDuration;
    public TimeSpan ItemDuration
    {
        get { return _itemDuration; }
        set
        {
            _itemDuration = value;
            RaisePropertyChanged(() => ItemDuration);
        }
    }

    /// <summary>
    /// Duration restored when PlayToEnd is cleared; it raises no change notification because
    /// nothing binds to it directly.
    /// </summary>
    private TimeSpan _originalItemDuration;
    public TimeSpan OriginalItemDuration
    {
        get { return _originalItemDuration; }
        set
        {
            _originalItemDuration = value;
        }
    }

    /// <summary>
    /// Largest duration offered for binding, 23:59:59.
    /// </summary>
    public TimeSpan MaxTime => new TimeSpan(23, 59, 59);

    /// <summary>
    /// Maps the retry count to a checkbox: it reads true only when the count is exactly 1, so a
    /// count of 2 reads as false, and setting it writes 1 or 0.
    /// </summary>
    public bool ItemShouldRetry
    {
        get
        {
            return ItemRetries == 1;
        }
        set
        {
            ItemRetries = value ? 1 : 0;
        }
    }

    private int _itemRetries;

    public int ItemRetries
    {
        get { return _itemRetries; }
        set
        {
            _itemRetries = value;
            RaisePropertyChanged(() => ItemRetries);
            // The bool view depends on the count, so its bindings must refresh too.
            RaisePropertyChanged(() => ItemShouldRetry);
        }
    }

    private bool _itemLowLatencyEnabled;

    public bool ItemLowLatencyEnabled
    {
        get { return _itemLowLatencyEnabled; }
        set
        {
            _itemLowLatencyEnabled = value;
            RaisePropertyChanged(() => ItemLowLatencyEnabled);
        }
    }

    /// <summary>
    /// Checked only for RTSPMulticast; unchecking sets Auto, replacing whatever protocol was chosen
    /// before.
    /// </summary>
    public bool UseMulticastProtocol
    {
        get
        {
            return ItemProtocol == ActiveQueueItemProtocol.RTSPMulticast;
        }
        set
        {
            ItemProtocol = value ? ActiveQueueItemProtocol.RTSPMulticast : ActiveQueueItemProtocol.Auto;
        }
    }

    private ActiveQueueItemProtocol _itemProtocol;

    public ActiveQueueItemProtocol ItemProtocol
    {
        get { return _itemProtocol; }
        set
        {
            _itemProtocol = value;
            RaisePropertyChanged(() => ItemProtocol);
            RaisePropertyChanged(() => ItemShouldRetry);
        }
    }

    public bool CanEditCurrentItem
    {
        get
        {
            // With no queue attached, nothing can be playing this item, so editing is allowed.
            if (ActiveQueue == null) { return true; }
            // Editing is blocked only when the queue status is not its default value and this item
            // sits at the current index; ActiveQueueItem must be non-null here.
            return ActiveQueue.Status == default || ActiveQueueItem.Index != ActiveQueue.CurrentIndex;
        }
    }

    /// <summary>
    /// Encryption is editable only when the configured variant supports it and the vendor also
    /// allows it.
    /// </summary>
    public override bool CanEditEncryption => ConfigurationService.Configuration.Variant.SupportsAVIPEncryptedAesStreams && VendorService.Vendor.AllowAesEncryptedIPStreams;

	private bool _playToEnd;
	public bool PlayToEnd
	{
		get => _playToEnd;
		set 
		{
			_playToEnd = value;
            // Play-to-end is stored as a zero duration; clearing it restores OriginalItemDuration,
            // for example 90 seconds gives 00:01:30.
            ItemDuration = value ? TimeSpan.FromSeconds(0) : OriginalItemDuration;
			RaisePropertyChanged(() => PlayToEnd);
		}
	}

	public bool SupportsPlayToEnd => ConfigurationService.Configuration.Variant.SupportsAVIPPlayToEnd;

	private MvxSubscriptionToken _propertyChangedMessageToken;
    public override void Start()
    {
        base.Start();

        // Handlers run on the main thread so the bindings they raise update the UI; the token is
        // kept for the unsubscribe on dispose.
        _propertyChangedMessageToken = Messenger.SubscribeOnMainThread<PropertyChangedMessage>(DoPropertyChangedMessage);

        ItemDuration = TimeSpan.FromSeconds(ActiveQueueItem.Duration);

        // A stored duration of zero falls back to the metadata length, so Duration 0 with a
        // metadata duration of 120 gives an original of 00:02:00 while ItemDuration stays zero.
        OriginalItemDuration = ItemDuration.TotalSeconds == 0 ? TimeSpan.FromSeconds(ActiveQueueItem.Metadata.Duration) : ItemDuration;

		// Must follow the line above because the PlayToEnd setter rewrites ItemDuration. With
		// Duration 0, metadata 120 and no variant support, PlayToEnd is false and ItemDuration
		// becomes 00:02:00.
		PlayToEnd = ConfigurationService.Configuration.Variant.SupportsAVIPPlayToEnd && ItemDuration.TotalSeconds == 0 ? ActiveQueueItem.CanPlayToEnd : false;
        
        ItemPath = ActiveQueueItem.Path;
        ItemRetries = ActiveQueueItem.Retries;
        ItemProtocol = ActiveQueueItem.Protocol;
        ItemLowLatencyEnabled = ActiveQueueItem.LowLatencyEnabled;
        ItemMode = ActiveQueueItem.EncryptionMode;
        // An empty or null item key shows the configured default MPEG-TS key instead.
        ItemKey = string.IsNullOrEmpty(ActiveQueueItem.Key) ? ConfigurationService.Configuration.Security.DefaultSettings.MpegtsKey : ActiveQueueItem.Key;

        Title = "Properties [" + ActiveQueueItem.Name + "]";
        ButtonOptions = MessageDialogOptions.AffirmativeAndNegative;
    }

    private async void DoPropertyChangedMessage(PropertyChangedMessage obj)
    {
        // Every PropertyChangedMessage reaches this handler, so messages from other senders are
        // dropped here.
        if (obj.Sender != ActiveQueue) { return; }
        // A CurrentIndex change can flip whether this item is editable and whether the affirmative
        // button is enabled.
        if (obj.PropertyName == "CurrentIndex")
        {
            RaisePropertyChanged("CanEditCurrentItem");
            RaisePropertyChanged("CanExecuteAffirmative");
        }
        RaiseAllPropertiesChanged();
    }

    protected override void OnDisposeManaged()
    {
        base.OnDisposeManaged();
        // Releases the subscription taken in Start.
        Messenger?.UnsubscribeGuarded(ref _propertyChangedMessageToken);
    }

    public override string AffirmativeButtonText => "Update Item";

	/// <summary>
	/// The base accept check and the current-item rule must both pass.
	/// </summary>
	public override bool CanExecuteAffirmative => CanExecuteAccept && CanEditCurrentItem;

	protected override Task OnAffirmativeAsync()
    {
        // Truncated to whole seconds, so 90.7 seconds is stored as 90; play-to-end writes 0.
        ActiveQueueItem.Duration = (long)ItemDuration.TotalSeconds;
        ActiveQueueItem.Retries = ItemRetries;
        ActiveQueueItem.Protocol = ItemProtocol;
        ActiveQueueItem.LowLatencyEnabled = ItemLowLatencyEnabled;
        ActiveQueueItem.Key = ItemKey;
        ActiveQueueItem.EncryptionMode = ItemMode;
        UsageReporting.ReportUsage("EditQueueItemDialog_Update", $"{ItemPath} {ItemDuration.TotalSeconds} {ItemRetries} {ItemProtocol}");
        return base.OnAffirmativeAsync();
    }

	protected override Task OnNegativeAsync()
    {
        UsageReporting.ReportUsage("EditQueueItemDialog_Cancel");
        return base.OnNegativeAsync();
    }
}
