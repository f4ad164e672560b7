/*
 * Extends ObservableNotifiableCollection so that every insert, remove, clear and move is first
 * registered with the Undo of the attached DeviceConfiguration, then passed through overridable
 * hooks around the base operation. Attaching a configuration subscribes to closing and closed
 * messages through the injected messenger. A closed message for that configuration clears the
 * collection and detaches it, which calls UnsubscribeGuarded for both tokens. While Configuration
 * is null, changes are applied without any undo registration.
 */
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Panther.Core.Model
{
    public class VersionedObservableNotifiableCollection<T> : ObservableNotifiableCollection<T>, IUndoableCollection<T>
        where T : INotifyPropertyChanged
    {
        private DeviceConfiguration _configuration;
        private MvxSubscriptionToken _closingToken;
        private MvxSubscriptionToken _closedToken;

        [MvxInject]
		public IMvxMessenger Messenger { get; set; }
        public DeviceConfiguration Configuration
        {
            get => _configuration;
            // Messenger must already be injected when a non-null configuration is assigned; if it
            // is null, the null-conditional calls skip subscribing and no closing or closed
            // messages arrive.
            set
            {
                _configuration = value;
                if (value != null)
                {
                    _closingToken = Messenger?.Subscribe<ConfigurationClosingMessage>(DoConfigurationClosing);
                    _closedToken = Messenger?.Subscribe<ConfigurationClosedMessage>(DoConfigurationClosed);
                }
                else
                {
                    Messenger?.UnsubscribeGuarded(ref _closingToken);
                    Messenger?.UnsubscribeGuarded(ref _closedToken);
                }
            }
        }

        [XmlIgnore]
        public bool IsClosing { get; protected set; } = false;

        [XmlIgnore]
        public bool IsClosed { get; protected set; } = false;

        private void DoConfigurationClosing(ConfigurationClosingMessage obj)
        {
            // Messages carrying a different configuration are ignored.
            if (Configuration != obj.Configuration) return;

            IsClosing = true;
            OnClosing();
        }

        public void Closing()
        {

        }

        protected virtual void OnClosing()
        {
           
        }

        private void DoConfigurationClosed(ConfigurationClosedMessage obj)
        {
            if (Configuration != obj.Configuration) return;

            IsClosed = true;
            Closed();
        }

        public void Closed()
        {
            OnClosed();
        }

        protected virtual void OnClosed()
        {
            // Clearing before detaching lets the Reset be registered on the closing
            // configuration's Undo; setting Configuration to null then releases both subscription
            // tokens.
            Clear();
            Configuration = null;
        }

        protected override void InsertItem(int index, T item)
        {
            Configuration?.Undo.RegisterCollectionChanged(this, NotifyCollectionChangedAction.Add, item, index);
            OnInsertItem(index, item);
            base.InsertItem(index, item);
            OnInsertedItem(index, item);
        }

        protected virtual void OnInsertItem(int index, T item)
        {

        }

        protected virtual void OnInsertedItem(int index, T item)
        {

        }

        protected override void RemoveItem(int index)
        {
            // Only the index is recorded for a removal; the item is passed as default.
            Configuration?.Undo.RegisterCollectionChanged(this, NotifyCollectionChangedAction.Remove, default, index);
            OnRemoveItem(index);
            base.RemoveItem(index);
        }

        protected virtual void OnRemoveItem(int index)
        {

        }

        protected override void ClearItems()
        {
            Configuration?.Undo.RegisterCollectionChanged(this, NotifyCollectionChangedAction.Reset, default, 0);
            OnClearItems();
            base.ClearItems();
        }

        protected virtual void OnClearItems()
        {
            // Calls OnRemoveItem once for each index from 0 to Count-1 before the base clear, so
            // subclasses can treat a clear as a series of removals.
            for (var i = 0; i < Count; ++i)
                OnRemoveItem(i);
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            Configuration?.Undo.RegisterCollectionChanged(this, NotifyCollectionChangedAction.Move, default, newIndex, oldIndex);
            OnMoveItem(oldIndex, newIndex);
            base.MoveItem(oldIndex, newIndex);
        }

        protected virtual void OnMoveItem(int oldIndex, int newIndex)
        {

        }
    }
}
