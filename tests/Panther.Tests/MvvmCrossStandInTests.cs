using System.Runtime.CompilerServices;
using Cirrious.MvvmCross.ViewModels;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Panther.Core.Providers;
using Xunit;

namespace Panther.Tests
{
    // Mvx.IoCProvider is process-wide: this collection runs alone.
    [CollectionDefinition("Mvx.IoCProvider", DisableParallelization = true)]
    public class MvxIoCProviderCollection
    {
    }

    [Collection("Mvx.IoCProvider")]
    public class MvvmCrossStandInTests
    {
        public interface IClock
        {
        }

        public class Clock : IClock
        {
        }

        public class Service
        {
            public Service()
            {
            }

            public Service(IMvxMessenger messenger)
            {
                Messenger = messenger;
            }

            public IMvxMessenger Messenger { get; }

            [MvxInject]
            public IClock Clock { get; set; }
        }

        public class PingMessage : MvxMessage
        {
            public PingMessage(object sender)
                : base(sender)
            {
            }
        }

        public class SaveViewModel : MvxNotifyPropertyChanged
        {
            private bool _isDirty;

            public int Saved { get; private set; }

            public bool IsDirty
            {
                get => _isDirty;
                set => SetProperty(ref _isDirty, value);
            }

            [MvxCommand("Save", nameof(IsDirty))]
            public async Task SaveAsync()
            {
                await Task.Yield();
                Saved++;
            }
        }

        [Fact]
        public void ObjectCreatorInjectsConstructorAndMvxInjectDependencies()
        {
            var ioc = new MvxIoCContainer();
            Mvx.IoCProvider = ioc;
            var messenger = new MvxMessengerHub();
            ioc.RegisterSingleton<IMvxMessenger>(messenger);
            var clock = ioc.ConstructAndRegisterSingleton<IClock, Clock>();

            var service = ObjectCreator.Create<Service>();

            Assert.Same(messenger, service.Messenger);
            Assert.Same(clock, service.Clock);
        }

        [Fact]
        public void MessageStopsArrivingAfterUnsubscribe()
        {
            var messenger = new MvxMessengerHub();
            var received = 0;
            var token = messenger.Subscribe<PingMessage>(m => received++);

            messenger.Publish(new PingMessage(this));
            messenger.Unsubscribe<PingMessage>(token);
            messenger.Publish(new PingMessage(this));

            Assert.Equal(1, received);
            GC.KeepAlive(token);
        }

        [Fact]
        public void WeakSubscriptionDiesWithItsToken()
        {
            var messenger = new MvxMessengerHub();
            var received = new int[1];
            SubscribeAndDropToken(messenger, received);

            GC.Collect();
            GC.WaitForPendingFinalizers();
            messenger.Publish(new PingMessage(this));

            Assert.Equal(0, received[0]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SubscribeAndDropToken(IMvxMessenger messenger, int[] received)
        {
            messenger.Subscribe<PingMessage>(m => received[0]++);
            messenger.Publish(new PingMessage(null));
            Assert.Equal(1, received[0]);
            received[0] = 0;
        }

        [Fact]
        public async Task AttributedMethodBecomesCommandGatedByNamedProperty()
        {
            var viewModel = new SaveViewModel();
            var save = new MvxAsyncCommandCollectionBuilder().BuildCollectionFor(viewModel)["Save"];
            var changes = 0;
            save.CanExecuteChanged += (s, e) => changes++;

            Assert.False(save.CanExecute());
            viewModel.IsDirty = true;
            Assert.Equal(1, changes);
            Assert.True(save.CanExecute());

            await ((MvxAsyncCommand)save).ExecuteAsync();

            Assert.Equal(1, viewModel.Saved);
        }
    }
}
