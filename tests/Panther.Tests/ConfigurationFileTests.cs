/*
 * Builds its own IoC container for each test instead of using the shared device test base: a
 * messenger hub, plus an application service proxy that answers only its settings, and then the
 * VPS10 product variant. The file tests build a configuration in code, save it to bytes through
 * the product's file serializer, identify and check those bytes, load them into a configuration
 * the product creates, and compare the results field by field and by saving again. A one-character
 * edit to the saved text must fail the check. A separate test drives the configuration's undo
 * history on a window width.
 */
using System.Reflection;
using System.Text;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Configurations;
using Panther.Core.Devices;
using Panther.Core.Model;
using Panther.Core.Model.Cards;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.Services.Products;
using Xunit;

namespace Panther.Tests
{
    /// <summary>
    /// The configuration file (saved and loaded through the serializer the VPS10 product sets up)
    /// and the undo history of an edit.
    /// </summary>
    [Collection("Mvx.IoCProvider")]
    public class ConfigurationFileTests
    {
        /// <summary>
        /// Tests ask this product for a new serializer at each save, load or check rather than
        /// keeping one.
        /// </summary>
        private readonly VPS10ProductServiceVariant _product;

        public ConfigurationFileTests()
        {
            // The container replaces the global Mvx.IoCProvider, and the xUnit collection
            // attribute keeps the other classes that share that global from running in parallel
            // with this one.
            var ioc = new MvxIoCContainer();
            Mvx.IoCProvider = ioc;
            ioc.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
            // DispatchProxy.Create returns an object that implements IApplicationService and
            // derives from SettingsOnlyApplicationService, so the cast on the next line succeeds.
            // Every interface call lands in Invoke.
            var applicationService = DispatchProxy.Create<IApplicationService, SettingsOnlyApplicationService>();
            ((SettingsOnlyApplicationService)applicationService).Settings = new ApplicationSettings();
            ioc.RegisterSingleton(applicationService);

            _product = ObjectCreator.Create<VPS10ProductServiceVariant>();
        }

        /// <summary>
        /// A new VPS10 configuration, made as the configuration service makes its blank one, with an
        /// input card in slot 1, canvas 1 showing two windows fed from that card, and storyboard 1
        /// on that canvas moving window 1; the unit last reported its fan speed and second supply.
        /// </summary>
        private static DeviceConfiguration CreateConfiguration()
        {
            var configuration = (DeviceConfiguration)new VPS10ConfigurationFactory().Create();
            configuration.Name = "Lobby wall";
            configuration.SystemSettings.TemperatureControlSettings.FanSpeed = 35;
            configuration.SystemSettings.SensorsSettings.PSU2_mV = 12000;

            var slot = configuration.Slots.First(s => s.Number == 1);
            // The card factory takes its extra arguments as an anonymous object carrying the
            // configuration and the slot.
            slot.Card = new CardFactory().Create(configuration.ModelBuilder, HDMI4K4InputCard.CardTypeID, new { configuration, slot });
            // The list is taken after the card is placed, so it includes that card's inputs;
            // window i is fed from inputs[i].
            var inputs = configuration.WindowSourceVideoInputs.ToList();

            var canvas = configuration.Canvases.First(c => c.Number == 1);
            var windows = configuration.Windows.Take(2).ToList();
            // With i = 0 and 1, each window is 960x540, centred at (480, 540) and then (1440,
            // 540), so the two sit side by side across 1920x1080.
            for (var i = 0; i < windows.Count; i++)
            {
                canvas.WindowList.Add(windows[i]);
                windows[i].Input = inputs[i];
                windows[i].Width = 960;
                windows[i].Height = 540;
                windows[i].CenterX = 480 + 960 * i;
                windows[i].CenterY = 540;
            }

            var storyboard = configuration.Storyboards.First(s => s.Number == 1);
            storyboard.Name = "Opening";
            storyboard.Canvas = canvas;
            // Animates window 1's width from 960 to 1920, linear, over 500 ms.
            storyboard.Animations.Add(new Keyframe
            {
                Configuration = configuration,
                Storyboard = storyboard,
                TargetObject = windows[0],
                TargetProperty = nameof(Window.Width),
                KeyTime = TimeSpan.FromMilliseconds(500),
                Value = 1920,
                KeyFrameType = KeyFrameType.Linear
            });
            storyboard.Completed();

            configuration.LoadingComplete();
            return configuration;
        }

        private async Task<byte[]> SaveAsync(DeviceConfiguration configuration)
        {
            using var stream = new MemoryStream();
            await _product.CreateFileSerializer().SaveAsync(configuration, stream, CancellationToken.None);
            // ToArray is read while the stream is still in scope, after the serializer has written
            // the whole file.
            return stream.ToArray();
        }

        private async Task<DeviceConfiguration> LoadAsync(byte[] file)
        {
            // Loading fills a configuration that the product creates, not the one the test built,
            // so every value it holds comes from the file.
            var configuration = (DeviceConfiguration)_product.CreateConfiguration();
            await _product.CreateFileSerializer().LoadAsync(configuration, new MemoryStream(file), CancellationToken.None);
            return configuration;
        }

        [Fact]
        public async Task SavedConfigurationLoadsBackEqual()
        {
            var file = await SaveAsync(CreateConfiguration());

            var serializer = _product.CreateFileSerializer();
            // Each call gets its own MemoryStream, because a read leaves a stream's position at
            // its end.
            Assert.Equal("VPS10", await serializer.IdentifyAsync(new MemoryStream(file), CancellationToken.None));
            Assert.True(await serializer.CheckAsync(new MemoryStream(file), CancellationToken.None));

            var loaded = await LoadAsync(file);

            Assert.Equal("Lobby wall", loaded.Name);
            Assert.Equal((35, 12000), (loaded.SystemSettings.TemperatureControlSettings.FanSpeed, loaded.SystemSettings.SensorsSettings.PSU2_mV));
            Assert.IsType<HDMI4K4InputCard>(loaded.Slots.First(s => s.Number == 1).Card);
            var canvas = loaded.Canvases.First(c => c.Number == 1);
            Assert.Equal(new[] { 1, 2 }, canvas.WindowList.Select(w => w.Number));
            // Assert.Same shows the reference was rebuilt to the loaded configuration's own input
            // object, the second one, as CreateConfiguration set it.
            Assert.Same(loaded.WindowSourceVideoInputs.ElementAt(1), canvas.WindowList[1].Input);
            var storyboard = loaded.Storyboards.First(s => s.Number == 1);
            Assert.Equal("Opening", storyboard.Name);
            Assert.Same(canvas, storyboard.Canvas);
            Assert.Single(storyboard.FlattenedKeyframes);
            // Everything the file holds comes back: saving the loaded configuration gives the same file.
            Assert.Equal(Encoding.UTF8.GetString(file), Encoding.UTF8.GetString(await SaveAsync(loaded)));
        }

        [Fact]
        public async Task ChangedFileFailsItsChecksum()
        {
            var text = Encoding.UTF8.GetString(await SaveAsync(CreateConfiguration()));
            // The replacement keeps the text's length and changes one character, so only the
            // content differs from what the checksum covers.
            var changed = Encoding.UTF8.GetBytes(text.Replace("Lobby wall", "Lobby wal1"));

            Assert.False(await _product.CreateFileSerializer().CheckAsync(new MemoryStream(changed), CancellationToken.None));
        }

        [Fact]
        public void EditIsUndoneAndRedone()
        {
            var configuration = CreateConfiguration();
            var window = configuration.Windows.First();
            // Edits from here on are recorded, so the first undo returns the width to the 960 that
            // CreateConfiguration set.
            configuration.EnableUndoCapturing();

            window.Width = 1200;
            configuration.Undo.Undo();
            Assert.Equal(960, window.Width);
            Assert.True(configuration.Undo.CanRedo);

            configuration.Undo.Redo();
            Assert.Equal(1200, window.Width);

            // An edit right after an undo opens a new step and drops the redo.
            configuration.Undo.Undo();
            window.Width = 1100;
            Assert.False(configuration.Undo.CanRedo);
            // The step made by the 1100 edit undoes straight back to 960; the 1200 that was
            // dropped from redo is not restored.
            configuration.Undo.Undo();
            Assert.Equal(960, window.Width);
        }

        /// <summary>
        /// The application service as far as the undo history reads it: the settings.
        /// </summary>
        public class SettingsOnlyApplicationService : DispatchProxy
        {
            public IApplicationSettings Settings { get; set; }

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                // get_ApplicationSettings is the compiled getter of the ApplicationSettings
                // property; any other member throws and names itself.
                return targetMethod.Name == "get_ApplicationSettings"
                    ? Settings
                    : throw new NotSupportedException(targetMethod.Name);
            }
        }
    }
}
