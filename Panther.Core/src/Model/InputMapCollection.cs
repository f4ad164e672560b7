namespace Panther.Core.Model
{
    /// <summary>
    /// Collection of maps.
    /// </summary>
    /// <seealso cref="System.Collections.ObjectModel.ObservableCollection{Panther.Core.Model.InputMap}" />
    public class InputMapCollection : ObservableNotifiableCollection<InputMap>
    {
        public WindowSourceVideoInputConnector Connector { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="InputMapCollection"/> class.
        /// </summary>
        /// <param name="connector">The connector.</param>
        public InputMapCollection(WindowSourceVideoInputConnector connector)
        {
            Connector = connector;
        }

        /// <summary>
        /// Inserts an element into the <see cref="System.Collections.ObjectModel.Collection`1" /> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which <paramref name="item" /> should be inserted.</param>
        /// <param name="item">The object to insert.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// The <paramref name="index" /> is less than zero.
        /// -or-
        /// <paramref name="index" /> is greater than <see cref="P:System.Collections.ObjectModel.Collection`1.Count" />.
        /// </exception>
        protected override void InsertItem(int index, InputMap item)
        {
            // Each inserted map is attached to this collection's connector and configuration, so
            // inserting it here moves it to this connector.
            item.InputConnector = Connector;
            item.Configuration = Connector.Configuration;

            // A number of 0 means unassigned; the map gets Count + 1. After removals this can
            // repeat a number that is already in use.
            if (item.Number == 0)
                item.Number = Count + 1;

            base.InsertItem(index, item);
        }

        /// <summary>
        /// Removes the element at the specified index of the <see cref="System.Collections.ObjectModel.Collection`1" />.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// The <paramref name="index" /> is less than zero.
        /// -or-
        /// <paramref name="index" /> is equal to or greater than <see cref="P:System.Collections.ObjectModel.Collection`1.Count" />.
        /// </exception>
        protected override void RemoveItem(int index)
        {
            // A removed map is detached to the placeholder connector, so it no longer reports this
            // connector's resolution.
            this[index].InputConnector = InputConnector.NoInputConnector;
            base.RemoveItem(index);
        }

        /// <summary>
        /// Reverts to defaults.
        /// </summary>
        public void RevertToDefaults()
        {
            foreach (InputMap inMap in this)
                inMap.RevertToDefaults();
        }

        public void ApplyRules()
        {
            foreach (InputMap im in this)
                im.ApplyRules();
        }
    }
}
