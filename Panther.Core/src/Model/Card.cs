/*
 * Card is the base model for a module fitted in a device slot. It keeps most of its state (type,
 * status, category, group) in the DeviceModel value store under string keys. It builds display and
 * full names from that state, and turns the status into the ready, syncing, error and message
 * flags used elsewhere. Subclasses set CardType in their constructors and supply their own
 * connectors. Assigning a slot re-runs the configuration's slot-assignment rules for the card.
 */
using System.Collections.Generic;
using System.Linq;
using Panther.Core.Devices;
using Panther.Core.Extensions;
using Panther.Core.Resources;

namespace Panther.Core.Model;

public abstract class Card : DeviceModel
{
    /// <summary>
    /// Backing field for OCE_IsHidden; it is kept outside the value store and is changed through
    /// Set.
    /// </summary>
    private bool _isHidden;
    public abstract IEnumerable<Connector> GetConnectors();
    /// <summary>
    /// One shared instance, created when the Card type is first initialised.
    /// </summary>
    public static readonly Card NullCard = new NullCard();
    /// <summary>
    /// Starts at Slot.NullSlot. The Slot setter ignores null, so this field only ever holds
    /// NullSlot or a slot that was assigned.
    /// </summary>
    private Slot _slot = Slot.NullSlot;

    public Card()
    {
        // Status and StatusMessage are written straight into the store, so a new card reads as
        // READY before any device data arrives.
        base.SetValue(ModuleStatus.READY, "Status");
        base.SetValue(string.Empty, "StatusMessage");
    }

    /// <summary>
    /// Builds the resource key from CardType, turning spaces and hyphens into underscores. For
    /// example, "HDMI_4K 4-IN" looks up "Module_HDMI_4K_4_IN_DisplayName".
    /// </summary>
    public string DisplayName => global::Panther.Core.Resources.LocalStrings.Manager.GetString("Module_" + CardType.Replace(" ", "_").Replace("-", "_") + "_DisplayName");

    public AllowedCardCategory AllowedCardCategory
    {
        get => (AllowedCardCategory)GetValue("AllowedCardCategory");
        set => SetValue(value, "AllowedCardCategory");
    }

    public virtual string FullNameFormat => "Slot{0}";

    public virtual string ProductIDCode => "0";

    public virtual string PartDescription => string.Empty;

    public virtual int PowerUsageWatts => 15;

    public virtual bool IsOnBoard => false;


    /// <summary>
    /// Formats FullNameFormat with the slot number, using 0 when Slot is null. Slot 3 gives "Slot3"
    /// by default. Anything assigned through the setter is discarded.
    /// </summary>
    public override string FullName
    {
        get => string.Format(FullNameFormat, Slot?.Number ?? 0);
        set
        {
        }
    }

    /// <summary>
    /// Output group the product variant gives the card from its slot; outputs of one group share
    /// a layout.
    /// </summary>
    public int Group
    {
        get => GetValue<int>(nameof(Group));
        // Written without undo tracking, so a change of group does not become an undoable edit.
        set => SetValueNoTrackUndo(value, nameof(Group));
    }

    public string CardType
    {
        get => (string)GetValue("CardType");
        // The setter is private, so subclasses set the type in their constructors with SetValue
        // under the same key.
        private set => SetValue(value, "CardType");
    }

    public Slot Slot
    {
        get => _slot;
        // A null value is ignored. Any non-null assignment stores the slot and then re-applies the
        // slot rules, even if it is the same slot.
        set
        {
            if (value != null)
            {
                Set(ref _slot, value);
                ApplyAssignCardToSlotRules();
            }
        }
    }

    public string CurrentOperation
    {
        get => (string)GetValue("CurrentOperation");
        set => SetValueNoTrackUndo(value, "CurrentOperation");
    }


    public ModuleStatus Status
    {
        get => (ModuleStatus)GetValue("Status");
        // Writes the status without undo tracking. IsModuleReady, ModuleHasError and StatusMessage
        // all derive from this value.
        set => SetValueNoTrackUndo(value, "Status");
    }

    public virtual string StatusMessage
    {
        // The message defaults to "Unknown" for BOOTING, SHUTDOWN, READY, UPDATING and any status
        // not listed, such as UPDATEFAILED. For BUSY it is the first field that SplitCSV returns
        // from CurrentOperation, or null if there is none.
        get
        {
            var empty = "Unknown";
            switch (Status)
            {
                case ModuleStatus.BOOTING:
                case ModuleStatus.SHUTDOWN:
                case ModuleStatus.READY:
                    break;
                case ModuleStatus.BOOTFAILED:
                    empty = LocalStrings.Module_Status_BootFailed;
                    break;
                case ModuleStatus.CARDFAILED:
                    empty = LocalStrings.Module_Status_CardFailed;
                    break;
                case ModuleStatus.BUSY:
                    empty = CurrentOperation.SplitCSV().FirstOrDefault();
                    break;
                case ModuleStatus.UPDATING:
                    break;
                case ModuleStatus.SYNCING:
                    empty = LocalStrings.Module_Status_Syncing;
                    break;
            }

            return empty;
        }
    }

    public bool IsModuleReady
    {
        get
        {
            // Ready means the status has numeric value zero, or is SYNCING.
            if (Status != 0)
            {
                return Status == ModuleStatus.SYNCING;
            }

            return true;
        }
    }

    public bool IsModuleSyncing => Status == ModuleStatus.SYNCING;

    public bool ModuleHasError
    {
        get
        {
            // Counts BOOTFAILED, UPDATEFAILED and CARDFAILED as errors.
            if (Status != ModuleStatus.BOOTFAILED && Status != ModuleStatus.UPDATEFAILED)
            {
                return Status == ModuleStatus.CARDFAILED;
            }

            return true;
        }
    }

    public virtual void ApplyAssignCardToSlotRules()
    {
        // Does nothing while Configuration is null, so assigning a slot before setting
        // Configuration skips the rules.
        Configuration?.ApplyAssignOutputCardToSlotRules(this);
    }

    public override string ToString()
    {
        return CardType;
    }

    public bool OCE_IsHidden
    {
        get => _isHidden;
        set => Set(ref _isHidden, value);
    }
}
