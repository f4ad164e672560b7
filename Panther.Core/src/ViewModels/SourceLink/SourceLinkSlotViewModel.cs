/*
 * Drives the tile layout (source linking) of one input card whose first input connector holds the
 * tile settings. Start fills the four fixed tile options and calls Setup, which selects the option
 * matching the connector's current TileX/TileY. Accept later writes the chosen option back to that
 * connector. IsSourceLinking and GetWindowsThatWillUseSourceLinkedInputs let the parent page find
 * windows fed by the card's extra inputs before the layout is applied.
 */
using Panther.Core.Providers;
using MvvmCross.Commands;
using Panther.Core.Devices;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.Model.Animations;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.SourceLink
{
    public class SourceLinkSlotViewModel : BaseViewModel
    {
        public InputCard Card { get; set; }
        public SourceLinkViewModel Parent { get; set; }
        /// <summary>
        /// Tile settings are read from and written to the card's first input connector, seen as a
        /// VideoInputConnector.
        /// </summary>
        public VideoInputConnector Channel => Card.InputConnectors[0] as VideoInputConnector;

        /// <summary>
        /// Filled once in Start. Index 0, "Off" at 1x1, is the fallback selection in Setup.
        /// </summary>
        public List<TileOption> TileOptions { get; } = new List<TileOption>();
        private TileOption _selectedTileOption;
        public TileOption SelectedTileOption
        {
            get => _selectedTileOption;
            set
            {
                _selectedTileOption = value;
                RaisePropertyChanged(nameof(SelectedTileOption));
            }
        }

        [WCCommand("ShowSourceLinkDebug")]
        public async Task ShowSourceLinkDebug()
        {
            Parent.IsShowingSourceLink = false;
            await InteractionService.ShowContentDialogAsync(ObjectCreator.CreateAndStart<SourceLinkDebugViewModel>(new { Card }));
        }

        public override void Start()
        {
            // X is tile columns and Y is tile rows. Their product is the tile count, so "2x2" and
            // "4x1" both give 4.
            TileOptions.Add(new TileOption("Off", 1, 1, "\uE025"));
            TileOptions.Add(new TileOption("2x2", 2, 2, "\uE026"));
            TileOptions.Add(new TileOption("4x1", 4, 1, "\uE027"));
            TileOptions.Add(new TileOption("1x4", 1, 4, "\uE028"));
            Setup();
        }

        public void Setup()
        {
            // A channel set to a layout with no option, such as 3x1, shows as "Off".
            SelectedTileOption = TileOptions.FirstOrDefault(t => t.X == Channel.TileX && t.Y == Channel.TileY) ?? TileOptions[0];
        }

        public void Accept()
        {
            // Only the selection is copied here; the parent applies every slot inside one batch
            // update.
            Channel.TileX = SelectedTileOption.X;
            Channel.TileY = SelectedTileOption.Y;

            // Linked sources are reset only while source linking is on and no device is connected.
            // MeasuredResolution and the SourceLink settings go back to their defaults.
            if (Channel.IsSourceLinking && !DeviceManagerService.DeviceContext.State.IsConnected)
            {
                foreach (var linkedSource in Channel.LinkedSources)
                {
                    linkedSource.RevertToDefaults(nameof(Model.VideoInputConnector.MeasuredResolution), fixupForSourceLinked: true);
                    linkedSource.SourceLink.RevertToDefaults();
                }
            }
        }

        /// <summary>
        /// False only for a 1x1 selection.
        /// </summary>
        public bool IsSourceLinking => SelectedTileOption.X > 1 || SelectedTileOption.Y > 1;

        /// <summary>
        /// Collects windows that have one of the inputs after the first as their Input, either
        /// directly or through a storyboard keyframe on Window.Input. For 2x2 that means the next
        /// four WindowSourceVideoInputConnectors.
        /// </summary>
        public IEnumerable<Window> GetWindowsThatWillUseSourceLinkedInputs()
        {
            var configuration = Card.Configuration;
            var tilecount = SelectedTileOption.X * SelectedTileOption.Y;           
            var inputs = Card.InputConnectors.OfType<WindowSourceVideoInputConnector>().
                Skip(1). // Lets igore the primary channel
                Take(tilecount);
            var windowsUsingInputsDirectly = configuration.Windows
                .Join(inputs, w => w.Input, i => i, (w, i) => w)
                .Where(w => w.Canvas is not NoCanvas); // Don't include remote devices that are offline

            // look in storyboards
            var windowAnimations = configuration.Storyboards
                .SelectMany(s => s.Animations
                    .Where(a => a.Value.TargetObject is Window && a.Value.TargetProperty == nameof(Window.Input)));

            // A window is added once per matching keyframe; the Distinct in the return removes the
            // repeats.
            var windowsInStoryboards = new List<Window>();
            foreach (var animation in windowAnimations)
            {
                foreach (var frame in animation.Value.Keyframes)
                {
                    if (inputs.Contains((frame as IKeyFrame).Value))
                    {
                        windowsInStoryboards.Add(animation.Value.TargetObject as Window);
                    }
                }
            }

            // Windows found both directly and in storyboards appear once, sorted by window Number.
            return windowsUsingInputsDirectly.Concat(windowsInStoryboards).Distinct().OrderBy(w => w.Number);
        }
    }

    /// <summary>
    /// One selectable layout, with a display name, grid columns (X), grid rows (Y) and an icon
    /// glyph.
    /// </summary>
    public class TileOption
    {
        public string Name { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public string Icon { get; }

        public TileOption(string name, int x, int y, string icon)
        {
            Name = name;
            X = x;
            Y = y;
            Icon = icon;
        }
    }
}
