/*
 * Base for connectors on slot cards. It builds a full name and an automatic alias from the card's
 * slot number, the connector type and the connector number. A stored alias that is NULL or equal
 * to the full name is replaced by the automatic alias, but only while the card sits in a slot.
 * Card and Number live in fields that raise property change; other settings live in the value
 * store. Subclasses supply ConnectorType and may override the formats.
 */
using Panther.Core.Extensions;
using System.Collections.Generic;

namespace Panther.Core.Model
{
    public abstract class Connector : DeviceModel
    {
        public Connector()
        {
            SetValue(0, "Number");
            SetValue(true, "IsEnabled");
        }
        public abstract string ConnectorType { get; }

        public virtual string FullNameFormat { get { return "Slot{0}.{1}{2}"; } }
        public override string FullName
        {
            set { }
            // Example: connector 2 of type "In" on a card in slot 3 gives "Slot3.In2". With no
            // card or no slot the slot part becomes 0, giving "Slot0.In2".
            get { return string.Format(FullNameFormat, Card?.Slot?.Number ?? 0, ConnectorType, Number); }
        }
        /// <summary>
        /// Matches aliases in the automatic form, such as "s3o2".
        /// </summary>
        public virtual string AliasMatchFormat { get { return @"^[s][0-9]+[o|i][0-9]+$"; } }
        /// <summary>
        /// The '?' is a literal here; InputConnector and OutputConnector override it with 'i' and
        /// 'o'.
        /// </summary>
        public virtual string AliasFormat { get { return "s{0}?{1}"; } }
        /// <summary>
        /// Empty when the card has no slot. Example: slot 3, connector 2, output format gives
        /// "s3o2".
        /// </summary>
        public virtual string AutoAlias { get { return Card?.Slot == null ? "" : string.Format(AliasFormat, Card.Slot.Number, Number); } }
        public override string AliasText
        {
            get
            {
                // Reads the raw stored alias so this does not recurse through Alias.
                var foo = (string)GetValue("Alias"); // don't call base.Alias as it calls through here

                if (Card?.Slot != null)
                {
                    // An unset alias, or one equal to the full name, is shown as the automatic
                    // alias; without a slot the raw value is returned unchanged.
                    if (foo == NULL || foo == FullName)
                        return AutoAlias;
                }

                return foo;
            }
        }

        [DoNotResetProperty]
        public virtual bool IsEnabled
        {
            set { SetValue(value, "IsEnabled"); }
            get { return (bool)GetValue("IsEnabled"); }
        }
        public override string Alias
        {
            get
            {
                // The same substitution is applied again to the base result, so a base getter that
                // returns NULL or the full name still yields the automatic alias.
                var foo = base.Alias; // calls AliasText

                if (Card?.Slot != null)
                {
                    if (foo == NULL || foo == FullName)
                        return AutoAlias;
                }

                return foo;
            }
            set
            {
                // Assigning NULL while the card is in a slot stores the current automatic alias
                // itself rather than NULL.
                if (Card?.Slot != null && value == NULL)
                    value = AutoAlias;

                base.Alias = value;
            }
        }

        /// <summary>
        /// Starts as Card.NullCard rather than null. ConnectorCollection assigns the real card on
        /// insert and resets it to NullCard on removal.
        /// </summary>
        Card _card = Model.Card.NullCard;
        [DoNotResetProperty]
        public Card Card
        {
            set { _card = value; RaisePropertyChanged(); }
            get { return _card; }
        }

        int _number;
        [DoNotResetProperty]
        public int Number
        {
            set { _number = value; RaisePropertyChanged(); }
            get { return _number; }
        }

        [DoNotResetProperty]
        public Status Status
        {
            // Status updates bypass undo tracking and are excluded from property reset.
            set { SetValueNoTrackUndo(value); }
            get { return (Status)GetValue(); }
        }

        /// <summary>
        /// Yields nothing by default; subclasses can list model and property pairs to poll.
        /// </summary>
        public virtual IEnumerable<UpdatePropertyItem> GetUpdatePollingProperties()
        {
            yield break;
        }
    }

    public class UpdatePropertyItem
    {
        public DeviceModel Item { get; set; }
        public string PropertyName { get; set; }

        public UpdatePropertyItem(DeviceModel item, string propertyName)
        {
            Item = item;
            PropertyName = propertyName;
        }
    }
}
