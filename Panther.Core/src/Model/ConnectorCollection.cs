/*
 * Collection of connectors bound to one card. Inserting a connector attaches it to that card and
 * the card's configuration, and numbers it if it has no number yet. Removing a connector detaches
 * it by setting its card back to NullCard.
 */
using Panther.Core.MVVM;

namespace Panther.Core.Model
{
    public class ConnectorCollection<T> : ObservableNotifiableCollection<T> where T : Connector
    {
        public Card Card { get; set; }
        public ConnectorCollection(Card card)
        {
            Card = card;
        }
        protected override void InsertItem(int index, T item)
        {
            ((Connector)item).Card = Card;
            ((MvxModel)item).Configuration = Card.Configuration;

            // if it's not in use then add it to the end of the collection
            if (((Connector)item).Number == 0)
                ((Connector)item).Number = Count + 1;

            // Before this call, a connector whose Number is 0 was given Count + 1, counted before
            // insertion, whatever the index. For example, inserting into a collection of 2 numbers
            // it 3. Card.Configuration is read here, so Card must be non-null.
            base.InsertItem(index, item);
        }
        protected override void RemoveItem(int index)
        {
            ((Connector)this[index]).Card = Model.Card.NullCard;
            // The connector is detached before it leaves the list.
            base.RemoveItem(index);
        }
    }
}
