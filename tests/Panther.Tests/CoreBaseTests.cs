/*
 * Tests for the view-model and model base layer: attributed methods becoming commands, model
 * properties publishing changes through a messenger while tracking changes and errors, and
 * collections that mirror models or relay their items' changes. SaveViewModel and ItemViewModel
 * are small fixtures for the command and collection tests, and Listen collects every
 * PropertyChangedMessage a messenger publishes. Each test builds its own objects, so nothing is
 * shared between tests.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;
using Panther.Core.MVVM;
using Panther.Core.ViewModels;
using Xunit;

namespace Panther.Tests
{
    public class CoreBaseTests
    {
        public class SaveViewModel : BaseViewModel
        {
            private bool _canSave;

            public int Saved { get; private set; }

            public object Opened { get; private set; }

            public bool CanSave
            {
                get => _canSave;
                set => SetProperty(ref _canSave, value);
            }

            /// <summary>
            /// The attribute names the command "Save" and ties its CanExecute to CanSave, so
            /// setting CanSave raises CanExecuteChanged once.
            /// </summary>
            [WCCommand("Save", nameof(CanSave))]
            public void SaveConfiguration()
            {
                Saved++;
            }

            /// <summary>
            /// With no name given, the command is named after the method, "Open", and a
            /// Task-returning method with a parameter becomes an async command.
            /// </summary>
            [WCCommand]
            public async Task Open(object parameter)
            {
                // Yielding first makes Open finish asynchronously, so the test checks that
                // ExecuteAsync waits for the method to complete before Opened is read.
                await Task.Yield();
                Opened = parameter;
            }
        }

        public class ItemViewModel : BaseViewModel
        {
            public string Item { get; set; }

            public bool IsDisposed { get; private set; }

            /// <summary>
            /// Records disposal so the collection test can check that a view model dropped by Sync
            /// is disposed.
            /// </summary>
            protected override void OnDisposeManaged()
            {
                IsDisposed = true;
            }
        }

        /// <summary>
        /// The messenger's subscription lasts only while its token is referenced, so the token is
        /// handed back for the caller to hold for the whole test.
        /// </summary>
        private static List<PropertyChangedMessage> Listen(IMvxMessenger messenger, out MvxSubscriptionToken token)
        {
            var received = new List<PropertyChangedMessage>();
            token = messenger.Subscribe<PropertyChangedMessage>(received.Add);
            return received;
        }

        [Fact]
        public void WCCommandMethodBecomesNamedCommandGatedByItsProperty()
        {
            var vm = new SaveViewModel();
            var save = vm.Commands["Save"];
            var changed = 0;
            save.CanExecuteChanged += (s, e) => changed++;

            // CanSave starts false, so the command cannot run yet.
            Assert.False(save.CanExecute(null));

            vm.CanSave = true;
            Assert.Equal(1, changed);
            Assert.True(save.CanExecute(null));

            save.Execute(null);
            Assert.Equal(1, vm.Saved);
        }

        [Fact]
        public async Task TaskMethodWithParameterBecomesAsyncCommandNamedAfterIt()
        {
            var vm = new SaveViewModel();

            await ((MvvmCross.Commands.MvxAsyncCommandBase)vm.Commands["Open"]).ExecuteAsync("file.xml");

            Assert.Equal("file.xml", vm.Opened);
        }

        [Fact]
        public void ModelSetPublishesOneChangeWithOldAndNewValueAndNoneWhenUnchanged()
        {
            var messenger = new MvxMessengerHub();
            var received = Listen(messenger, out var token);
            var sensor = new SystemSensor { Messenger = messenger };

            sensor.Value = 42;
            // Setting the same value again publishes nothing, which leaves one message; its
            // OldValue is 0, the int default.
            sensor.Value = 42;

            var message = Assert.Single(received);
            Assert.Same(sensor, message.Sender);
            Assert.Equal(nameof(SystemSensor.Value), message.PropertyName);
            Assert.Equal(0, message.OldValue);
            Assert.Equal(42, message.NewValue);
            Assert.True(message.AllowLiveUpdates);
            Assert.Equal(42, sensor.Value);
        }

        [Fact]
        public void ModelSetWithoutPropagationIsNotForLiveUpdate()
        {
            var messenger = new MvxMessengerHub();
            var received = Listen(messenger, out var token);
            var sensor = new SystemSensor { Messenger = messenger };

            // Set through SetValue with these arguments, the change is still published but is not
            // marked for live update and is not counted as a change.
            sensor.SetValue(7, nameof(SystemSensor.Value), Operation.OriginalValue, true, false);

            Assert.False(Assert.Single(received).AllowLiveUpdates);
            Assert.False(sensor.HasChanged(nameof(SystemSensor.Value)));
        }

        [Fact]
        public void ModelWithEventsOffStoresSilently()
        {
            var messenger = new MvxMessengerHub();
            var received = Listen(messenger, out var token);
            // With RaiseEvents off, the value is stored but neither a message nor PropertyChanged
            // is raised.
            var sensor = new SystemSensor { Messenger = messenger, RaiseEvents = false };
            var raised = 0;
            sensor.PropertyChanged += (s, e) => raised++;

            sensor.Value = 3;

            Assert.Equal(3, sensor.Value);
            Assert.Empty(received);
            Assert.Equal(0, raised);
        }

        [Fact]
        public void ModelChangeCountsUntilAcceptedAndRevertsToTheAcceptedValue()
        {
            var sensor = new SystemSensor();

            sensor.Value = 5;
            Assert.True(sensor.HasChanges());

            // Accepting makes 5 the original value, so after 9 is set, reverting restores 5 and no
            // changes remain.
            sensor.AcceptChanges();
            Assert.False(sensor.HasChanged(nameof(SystemSensor.Value)));

            sensor.Value = 9;
            sensor.RevertToOriginals(true);
            Assert.Equal(5, sensor.Value);
            Assert.False(sensor.HasChanges());
        }

        [Fact]
        public void ViewModelErrorsAreRaisedAndCleared()
        {
            // This flag makes adding an error raise PropertyChanged for HasErrors. Every property
            // reported this way is one that IgnoreIfErrorProperty accepts.
            var vm = new SaveViewModel { ShouldNotifyErrorPropertyChanges = true };
            var errorsChanged = new List<string>();
            var propertiesChanged = new List<string>();
            vm.ErrorsChanged += (s, e) => errorsChanged.Add(e.PropertyName);
            vm.PropertyChanged += (s, e) => propertiesChanged.Add(e.PropertyName);

            vm.AddError("Name already exists", "Name");

            Assert.True(vm.HasErrors);
            Assert.Equal(new[] { "Name already exists" }, vm.GetErrors("Name").Cast<string>());
            Assert.Contains(nameof(BaseViewModel.HasErrors), propertiesChanged);
            Assert.All(propertiesChanged, p => Assert.True(vm.IgnoreIfErrorProperty(p)));

            vm.RemoveError("Name");

            Assert.False(vm.HasErrors);
            // ErrorsChanged fires once for the added error and once for its removal.
            Assert.Equal(new[] { "Name", "Name" }, errorsChanged);
        }

        [Fact]
        public void ModelRemovingAnAbsentErrorRaisesNothing()
        {
            var sensor = new SystemSensor();
            var raised = 0;
            sensor.ErrorsChanged += (s, e) => raised++;

            sensor.RemoveError("Name");
            sensor.AddError("Out of range", "Value");
            sensor.RemoveError("Value");
            sensor.RemoveError("Value");

            // Two events are counted, one for the add and one for the first removal. Removing a
            // name with no error, "Name" first and "Value" the second time, raises nothing.
            Assert.Equal(2, raised);
            Assert.False(sensor.HasErrors);
        }

        [Fact]
        public void ViewModelCollectionFollowsItsModelsAndDisposesRemovedViewModels()
        {
            var models = new ObservableCollection<string> { "a", "b" };
            var vms = new ObservableViewModelCollection<ItemViewModel, string>(models, m => new ItemViewModel { Item = m });
            var removed = vms[0];

            // Syncing to c, b replaces "a" with a new view model for "c", disposes the one for "a"
            // and keeps the one for "b".
            vms.Sync(new List<string> { "c", "b" });

            Assert.Equal(new[] { "c", "b" }, vms.Select(vm => vm.Item));
            Assert.True(removed.IsDisposed);

            vms.Dispose();
            models.Add("d");
            // After Dispose the collection stops following its models, so adding "d" leaves the
            // count at 2.
            Assert.Equal(2, vms.Count);
        }

        [Fact]
        public void NotifiableCollectionReportsItemChangesOfItsItemsOnly()
        {
            var inside = new SystemSensor();
            var outside = new SystemSensor();
            var collection = new ObservableNotifiableCollection<SystemSensor> { inside, outside };
            var reported = new List<ItemPropertyChangedEventArgs>();
            collection.ItemPropertyChanged += (s, e) => reported.Add(e);
            // Once removed, an item's changes are no longer relayed.
            collection.Remove(outside);

            inside.Value = 1;
            outside.Value = 1;

            // A single Value change on the item still in the collection is reported twice, once
            // for Value and once for FormattedValue.
            Assert.Equal(new object[] { inside, inside }, reported.Select(e => e.Item));
            Assert.Equal(new[] { nameof(SystemSensor.Value), nameof(SystemSensor.FormattedValue) }, reported.Select(e => e.PropertyName));
        }
    }
}
