/*
 * Model classes are built directly here, with no unit, network or view models. Each test drives
 * them through the string setters and getters, the storyboard's Evaluate, the queue-item factory,
 * the recent list or DeepCopy, then checks the values that come out. Before every test the
 * constructor swaps the global MvvmCross IoC provider for a new container. Sharing the
 * "Mvx.IoCProvider" xUnit collection keeps these tests from running in parallel with the other
 * classes that swap that provider.
 */
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;
using Panther.Core.Model.Playlists;
using Xunit;

namespace Panther.Tests
{
    /// <summary>
    /// The model: its properties' converters between the unit's text and the values, storyboard
    /// evaluation, the play queue entries the unit lists and the recent lists.
    /// </summary>
    [Collection("Mvx.IoCProvider")]
    public class CoreModelTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so this runs before every test.
        /// </summary>
        public CoreModelTests()
        {
            // A new container per test keeps registrations from other tests out. The messenger hub
            // is the only service registered.
            var ioc = new MvxIoCContainer();
            Mvx.IoCProvider = ioc;
            ioc.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
        }

        [Fact]
        public void AddressPropertyNormalisesTheUnitsTextAndRejectsAnythingElse()
        {
            var dhcp = new AvipEthernetDhcpSettings();

            dhcp.SetPropertyFromString(nameof(dhcp.IPAddress), "127.000.000.001");
            Assert.Equal("127.0.0.1", dhcp.IPAddress);
            Assert.Equal("127.0.0.1", dhcp.GetPropertyAsString(nameof(dhcp.IPAddress)));

            // Empty text is accepted and becomes the all-zero address, not null.
            dhcp.SetPropertyFromString(nameof(dhcp.IPAddress), "");
            Assert.Equal("0.0.0.0", dhcp.IPAddress);

            Assert.Throws<FormatException>(() => dhcp.SetPropertyFromString(nameof(dhcp.IPAddress), "127.0.0.300"));
            Assert.Equal("0.0.0.0", dhcp.IPAddress);
        }

        [Fact]
        public void ColourAndYesNoPropertiesRoundTripThroughTheUnitsText()
        {
            var window = new Window();
            // Lower-case hex with a 0x prefix is accepted. Reading back gives the prefix and six
            // upper-case digits.
            window.SetPropertyFromString(nameof(Window.BdrRGB), "0x00ff80");
            Assert.Equal(0x00FF80u, window.BdrRGB.RGB);
            Assert.Equal("0x00FF80", window.GetPropertyAsString(nameof(Window.BdrRGB)));

            var resolution = new Resolution();
            // Lower-case "yes" parses; the value is written back as "Yes". Text that is neither
            // yes nor no throws FormatException.
            resolution.SetPropertyFromString(nameof(Resolution.CanFramelock), "yes");
            Assert.True(resolution.CanFramelock);
            Assert.Equal("Yes", resolution.GetPropertyAsString(nameof(Resolution.CanFramelock)));
            Assert.Throws<FormatException>(() => resolution.SetPropertyFromString(nameof(Resolution.CanFramelock), "maybe"));
        }

        [Fact]
        public void StoryboardMovesLinearPropertiesAlongTheWayAndSwitchesDiscreteOnesAtTheirTime()
        {
            // Width starts at 100 and Zorder at its default of 0.
            var window = new Window { Width = 100 };
            var storyboard = new Storyboard();
            // Both keyframes sit at 1000 ms. The linear one moves Width from 100 toward 200, and
            // the discrete one sets Zorder to 3.
            storyboard.Animations.Add(Frame(window, nameof(Window.Width), 200, KeyFrameType.Linear));
            storyboard.Animations.Add(Frame(window, nameof(Window.Zorder), 3, KeyFrameType.Discrete));
            // Completed is called once the animations are added and before Duration is read or
            // Evaluate runs. Duration then reads 1000, the keyframes' key time.
            storyboard.Completed();

            Assert.Equal(1000, storyboard.Duration);
            Assert.True(storyboard.IsLayoutOnly);

            // At 500 ms, halfway to the key time, the linear frame gives 100 + (200 - 100) * 0.5 =
            // 150. The discrete frame has not reached its time, so Zorder is still 0.
            storyboard.Evaluate(TimeSpan.FromMilliseconds(500));
            Assert.Equal(150, window.Width);
            Assert.Equal(0, window.Zorder);

            // TimeSpan.MaxValue is far past the key time, and both properties land on their
            // keyframe values without throwing.
            storyboard.Evaluate(TimeSpan.MaxValue);
            Assert.Equal(200, window.Width);
            Assert.Equal(3, window.Zorder);

            // Targets a Window property by reflection, with every keyframe at 1000 ms.
            static Keyframe Frame(Window window, string property, int value, KeyFrameType type) => new Keyframe
            {
                TargetObject = window,
                TargetPropertyInfo = typeof(Window).GetProperty(property),
                KeyTime = TimeSpan.FromMilliseconds(1000),
                Value = value,
                KeyFrameType = type
            };
        }

        [Fact]
        public void InterlacedResolutionIsNamedAndClockedByItsFieldRate()
        {
            // An interlaced (ScanType.i) 1920x1080 timing with a 74.25 clock argument; its
            // AutoName carries 60, not 30.
            var resolution = new Resolution("", 74.25M, 1920, 148, 44, 88, 1080, 30, 10, 5, SyncPolarity.P, SyncPolarity.P, ScanType.i, 1000, 5, "16:9", "CEA-861-D");
            Assert.Equal("1920x1080i60", resolution.AutoName);

            // PixelClock follows the newly set VFrequency; at 60 it reads 74,250,000.
            resolution.VFrequency = 60;
            Assert.Equal(74_250_000, resolution.PixelClock);
        }

        [Fact]
        public void QueueEntriesAreBuiltFromTheUnitsListing()
        {
            // Quoted fields keep their commas. The second argument, 4, becomes Index in place of
            // the listing's leading 8, and the quoted "duration=12.5" field fills
            // Metadata.Duration.
            var video = ActiveQueueItemFactory.Create("8,\"clip, one.mp4\",\"/usr0/clip, one.mp4\",30,Auto,2,1,\"duration=12.5\"", 4);
            Assert.IsType<ActiveQueueItemFile>(video);
            Assert.Equal((4, "clip, one.mp4", "/usr0/clip, one.mp4", 30L), (video.Index, video.Name, video.Path, video.Duration));
            Assert.True(video.LowLatencyEnabled);
            Assert.True(video.CanPlayToEnd);
            Assert.Equal(12.5, video.Metadata.Duration);

            // The part after '#' is cut from Path and read into the encryption mode and key; the
            // protocol comes from the fifth field.
            var stream = ActiveQueueItemFactory.Create("1,\"Camera\",\"udp://127.0.0.1:5000#aesmode=aes128/aeskey=0011/aesiv=2233\",0,RTSPMulticast,3,0", 1);
            Assert.IsType<ActiveQueueItemIPStream>(stream);
            Assert.Equal("udp://127.0.0.1:5000", stream.Path);
            Assert.Equal((EncryptionMode.aes128, "0011", ActiveQueueItemProtocol.RTSPMulticast), (stream.EncryptionMode, stream.Key, stream.Protocol));
        }

        [Fact]
        public void RecentFilesKeepOneEntryPerFileWithPinnedOnesFirst()
        {
            var recent = new RecentFilesCollection();
            var start = new DateTime(2024, 1, 1);
            recent.Add(new RecentConfiguration("VPS10", "a", "a.xml", start));
            recent.Add(new RecentConfiguration("VPS10", "b", "b.xml", start.AddMinutes(1)));
            recent[1].IsPinned = true;
            recent.Sort();
            Assert.Equal(new[] { "a.xml", "b.xml" }, recent.Select(r => r.FilePath));

            // B.XML names the same file as b.xml in another case. It replaces that entry in its
            // position instead of adding a second one.
            recent.Add(new RecentConfiguration("VPS10", "b", "B.XML", start.AddMinutes(2)));
            Assert.Equal(new[] { "a.xml", "B.XML" }, recent.Select(r => r.FilePath));

            // Twenty more files push the list past its MaxItems cap.
            for (var i = 0; i < 20; i++)
            {
                recent.Add(new RecentConfiguration("VPS10", "n", $"{i}.xml", start.AddHours(i)));
            }

            Assert.Equal(RecentFilesCollection.MaxItems, recent.Count);
            // a.xml is the oldest entry, yet it survives the cap at the front, which makes it the
            // pinned entry. The newest, 19.xml, comes right after it.
            Assert.Equal("a.xml", recent[0].FilePath);
            Assert.Equal("19.xml", recent[1].FilePath);
        }

        [Fact]
        public void CurrentCertificateSettingsCopyKeepsTheCertificate()
        {
            var certificate = new CurrentCertificateSettings { Name = "unit.local", StartDate = "2024-01-01", ExpiryDate = "2034-01-01" };

            // The copy must carry the name and both dates, which are held as strings.
            var copy = certificate.DeepCopy();

            Assert.Equal(("unit.local", "2024-01-01", "2034-01-01"), (copy.Name, copy.StartDate, copy.ExpiryDate));
        }
    }
}
