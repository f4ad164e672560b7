/*
 * Holds a canvas's settings as stored values, seeded with defaults in the constructor and read and
 * written by name through GetValue and SetValue, while UI-only state such as expansion, tool
 * amounts and bandwidth figures lives in plain fields. Create must run first: it attaches the
 * configuration, sets Number and builds the window, layout and marker collections through the
 * configuration's ModelBuilder. OnDeserialise then restores the stored values and rebuilds the
 * window and layout lists by matching saved names against windows and layouts the configuration
 * has already loaded. OnClosed drops the collections before the base close runs.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using MvvmCross;
using Panther.Core.Devices;
using Panther.Core.Devices.CustomTypeConverters;
using Panther.Core.Extensions;
using Panther.Core.Model.Markers;
using Panther.Core.ViewModels;

namespace Panther.Core.Model
{
    /// <summary>
    /// A display canvas owning its windows, layouts and markers, with audio, snapping, grid and
    /// view settings.
    /// </summary>
    public class Canvas : DeviceModel, IXmlableOverride
    {
        /// <summary>
        /// Unlike the window, layout and marker collections, this one is built when the object is
        /// constructed, so it exists before Create runs and OnClosed leaves it in place.
        /// </summary>
        public ObservableNotifiableCollection<GuideLine> GuideLines { get; set; } = new ObservableNotifiableCollection<GuideLine>();

        /// <summary>
        /// Used by the FullName getter, so Number 3 gives "Canvas3".
        /// </summary>
        public static readonly string NameFormat = "Canvas{0}";
        /// <summary>
        /// Shared placeholder given to windows and layouts removed from a canvas, so Canvas is
        /// never null on them.
        /// </summary>
        public static readonly Canvas NoCanvas = new NoCanvas();


        private bool _areWindowsMissingFromStoryboards;
        private bool _isEditing;

        /// <summary>
        /// Number and StbdCurrent get no default here; Number is given its value by Create.
        /// </summary>
        public Canvas()
        {
            // Defaults seed all value states; see BackingStoreItem.SetValue.
            SetValue(CanvasAudioMode.FromSource, nameof(AudioMode), Operation.DefaultValue, true, true);
            SetValue(AudioMute.Off, nameof(AudioMute), Operation.DefaultValue, true, true);
            // Audio source starts at the NoInputConnector placeholder rather than null.
            SetValue(InputConnector.NoInputConnector, nameof(AudioSource), Operation.DefaultValue, true, true);
            SetValue(100, nameof(AudioVolume), Operation.DefaultValue, true, true);
            SetValue(0, nameof(AudioFollowWindow), Operation.DefaultValue, true, true);
            SetValue(CutToBlack.Off, nameof(CutToBlack), Operation.DefaultValue, true, true);
            SetValue(true, nameof(CanSnapToOutputs), Operation.DefaultValue, true, true);
            SetValue(true, nameof(CanSnapToWindows), Operation.DefaultValue, true, true);
            SetValue(true, nameof(CanSnapToMarkerLines), Operation.DefaultValue, true, true);
            SetValue(true, nameof(CanSnapToGuideLines), Operation.DefaultValue, true, true);
            // Grid snapping starts off and the grid is hidden, while every other snapping option
            // starts on.
            SetValue(false, nameof(CanSnapToGridLines), Operation.DefaultValue, true, true);
            SetValue(true, nameof(CanSnapToWindowSourceCrops), Operation.DefaultValue, true, true);
            SetValue(true, nameof(ShouldSnapToWindowSourceCrops), Operation.DefaultValue, true, true);
            SetValue(false, nameof(ShowGridLines), Operation.DefaultValue, true, true);
            // Both pixel scales start at 1000 and are copied onto each window that OnDeserialise
            // adds to WindowList.
            SetValue(1000d, nameof(PixelScaleX), Operation.DefaultValue, true, true);
            SetValue(1000d, nameof(PixelScaleY), Operation.DefaultValue, true, true);
        }

        /// <summary>
        /// Filter for wall pixel size messages, so only those aimed at this canvas are handled.
        /// </summary>
        public bool ShouldUpdateWallPixelSize(WallPixelSizeChangingMessage obj)
        {
            // Compared against this instance, so a message for any other canvas returns false and
            // is ignored.
            return obj.Canvas == this;
        }

        /// <summary>
        /// Name is "Canvas" plus the number. The setter takes the first run of digits in the text,
        /// so "Canvas12" sets Number to 12; text without digits leaves Number unchanged.
        /// </summary>
        public override string FullName
        {
            get => string.Format(NameFormat, Number);
            set
            {
                // Only the first digit run counts, so "Canvas 2b7" gives 2; a digit run too large
                // for an int makes int.Parse throw.
                var match = Regex.Match(value, $"(?<NUMBER>\\d+)");
                if (match.Success)
                {
                    Number = int.Parse(match.Groups["NUMBER"].Value);
                }
            }
        }

        /// <summary>
        /// View state kept in a field with change notification, outside the value store; the list
        /// starts expanded.
        /// </summary>
        private bool _isWindowsExpanded = true;

        public int Number
        {
            get => (int)GetValue(nameof(Number));
            set
            {
                // FullName is derived from Number, so its change is raised only when the stored
                // value actually changed.
                if (SetValue(value, nameof(Number)))
                {
                    RaisePropertyChanged(nameof(FullName));
                }
            }
        }

        /// <summary>
        /// WindowList and LayoutList are written out as name lists by their converters and read
        /// back by matching in OnDeserialise; both stay null until Create runs.
        /// </summary>
        [PropertyTypeConverter(typeof(WindowListToStringListTypeConverter))]
        public CanvasWindowCollection WindowList { get; private set; }

        [PropertyTypeConverter(typeof(LayoutListToStringListTypeConverter))]
        public CanvasLayoutCollection LayoutList { get; private set; }
        [PropertyTypeConverter(typeof(StbdNameToIntTypeConverter))]
        public int StbdCurrent
        {
            get => (int)GetValue(nameof(StbdCurrent));
            set => SetValue(value, nameof(StbdCurrent));
        }

        public CutToBlack CutToBlack
        {
            get => (CutToBlack)GetValue(nameof(CutToBlack));
            set => SetValue(value, nameof(CutToBlack));
        }

        public virtual CanvasAudioMode AudioMode
        {
            get => (CanvasAudioMode)GetValue(nameof(AudioMode));
            set => SetValue(value, nameof(AudioMode));
        }

        public virtual AudioMute AudioMute
        {
            get => (AudioMute)GetValue(nameof(AudioMute));
            set => SetValue(value, nameof(AudioMute));
        }

        public virtual int AudioVolume
        {
            get => (int)GetValue(nameof(AudioVolume));
            set => SetValue(value, nameof(AudioVolume));
        }

        [PropertyTypeConverter(typeof(ReferencedInputTypeConverter))]
        public virtual InputConnector AudioSource
        {
            get => (InputConnector)GetValue(nameof(AudioSource));
            set => SetValue(value, nameof(AudioSource));
        }

        [PropertyTypeConverter(typeof(WindowNameToIntTypeConverter))]
        public virtual int AudioFollowWindow
        {
            get => (int)GetValue(nameof(AudioFollowWindow));
            set => SetValue(value, nameof(AudioFollowWindow));
        }

        /// <summary>
        /// The setter only stores the value, so changing the scale later does not update windows
        /// already in WindowList; they keep what OnDeserialise copied onto them.
        /// </summary>
        public double PixelScaleX
        {
            get => (double)GetValue(nameof(PixelScaleX));
            set => SetValue(value, nameof(PixelScaleX));
        }
        public double PixelScaleY
        {
            get => (double)GetValue(nameof(PixelScaleY));
            set => SetValue(value, nameof(PixelScaleY));
        }

        /// <summary>
        /// Kept in a plain field with change notification rather than in the value store.
        /// </summary>
        public bool AreWindowsMissingFromStoryboards
        {
            get => _areWindowsMissingFromStoryboards;
            set => Set(ref _areWindowsMissingFromStoryboards, value);
        }

        /// <summary>
        /// The configuration must be set first because the collections are built through its
        /// ModelBuilder. Number is set before the collections are created.
        /// </summary>
        public void Create(DeviceConfiguration configuration, int number)
        {
            Configuration = configuration;

            Number = number;

            WindowList = Configuration.ModelBuilder.Create<CanvasWindowCollection>(new { canvas = this, configuration });

            LayoutList = Configuration.ModelBuilder.Create<CanvasLayoutCollection>(new { canvas = this, configuration });
            // Markers gets only the configuration, whereas the window and layout lists are also
            // given this canvas so they can point their items back at it.
            Markers = Configuration.ModelBuilder.Create<CanvasMarkerCollection>(new { configuration });
        }

        /// <summary>
        /// Drops the child collections before the base close runs.
        /// </summary>
        protected override void OnClosed()
        {
            // Nulling the references removes no items, so the remove hooks never run and windows
            // and layouts still point their Canvas at this canvas.
            WindowList = null;
            LayoutList = null;
            Markers = null;

            base.OnClosed();
        }

        /// <summary>
        /// Expects parameters[0] to be the DeviceConfiguration, whose Windows and Layouts must
        /// already be loaded, since the lists hold names that are matched against them.
        /// </summary>
        public override void OnDeserialise(XElement node, ISerializeManager manager, params object[] parameters)
        {
            // The base call runs first so stored values, including PixelScaleX and PixelScaleY,
            // are restored before the windows copy them.
            base.OnDeserialise(node, manager, parameters);

            // If parameters[0] is not a DeviceConfiguration, configuration is null and the first
            // list attribute found throws.
            var configuration = parameters[0] as DeviceConfiguration;

            // A missing attribute leaves WindowList unchanged rather than clearing it.
            var windowListAttr = node.Attribute("WindowList");

            if (windowListAttr != null)
            {
                // The list is comma separated; names are trimmed and matched exactly against
                // FullName. Names with no match are skipped.
                var windowNames = windowListAttr.Value.Split(',').Select(w => w.Trim());

                // Windows are added in configuration order, not in the order listed. Each window
                // takes this canvas's pixel scale before it is added.
                foreach (var window in configuration.Windows.Where(w => windowNames.Contains(w.FullName)))
                {
                    window.PhysicalXPixelSize = PixelScaleX;
                    window.PhysicalYPixelSize = PixelScaleY;

                    // Adding runs CanvasWindowCollection.OnInsertItem, which points the window at
                    // this canvas and publishes WindowAddingMessage when a messenger exists.
                    WindowList.Add(window);
                }
            }

            var layoutListAttr = node.Attribute("LayoutList");

            if (layoutListAttr != null)
            {
                // Order follows configuration.Layouts, so a saved list "Layout2, Layout1" still
                // adds Layout1 first if it comes first in the configuration.
                var layoutNames = layoutListAttr.Value.Split(',').Select(l => l.Trim());

                foreach (var layout in configuration.Layouts.Where(l => layoutNames.Contains(l.FullName)))
                {
                    // Adding runs CanvasLayoutCollection.OnInsertItem, which points the layout's
                    // Canvas at this canvas.
                    LayoutList.Add(layout);
                }
            }
        }

        #region Editing

        /// <summary>
        /// Plain field with change notification; not part of the stored values.
        /// </summary>
        public virtual bool IsEditing
        {
            get => _isEditing;
            set => Set(ref _isEditing, value);
        }

        #endregion

        #region View state things

        public bool IsWindowsExpanded { get => _isWindowsExpanded; set => Set(ref _isWindowsExpanded, value); }

        private WindowToolAdjustMode _windowToolAdjustMode;
        public WindowToolAdjustMode WindowToolAdjustMode { get => _windowToolAdjustMode; set => SetProperty(ref _windowToolAdjustMode, value); }
        /// <summary>
        /// Window tool step amounts start at 5 percent and 1 unit; like the adjust mode they notify
        /// through SetProperty and live outside the value store.
        /// </summary>
        private decimal _windowToolAdjustAmountPercent = 5.0M;
        public decimal WindowToolAdjustAmountPercent { get => _windowToolAdjustAmountPercent; set => SetProperty(ref _windowToolAdjustAmountPercent, value); }

        private decimal _windowToolAdjustAmountUnits = 1.0M;
        public decimal WindowToolAdjustAmountUnits { get => _windowToolAdjustAmountUnits; set => SetProperty(ref _windowToolAdjustAmountUnits, value); }


        #endregion

        #region Markers
        private bool _isMarkersExpanded = true;
        public bool IsMarkersExpanded { get => _isMarkersExpanded; set => Set(ref _isMarkersExpanded, value); }

        /// <summary>
        /// Created by Create and set to null by OnClosed.
        /// </summary>
        public VersionedObservableNotifiableCollection<Marker> Markers { get; private set; }
        #endregion

        #region Grid Management
        /// <summary>
        /// Snapping and grid settings are saved values but bypass undo tracking.
        /// </summary>
        public bool ShowGridLines
        {
            get => (bool)GetValue(nameof(ShowGridLines));
            set => SetValueNoTrackUndo(value, nameof(ShowGridLines));
        }

        /// <summary>
        /// Grid spacing below 10 is clamped to 10, so a grid with a spacing of 0 cannot be set.
        /// </summary>
        private readonly int _minimumGridSpaceSize = 10;

        /// <summary>
        /// The grid starts at 1920 by 1080 and is held in fields, not in the value store.
        /// </summary>
        private int _gridSpacingWidth = 1920;
        public int GridSpacingWidth
        {
            get => _gridSpacingWidth;
            // The clamp applies before Set, so assigning 4 or a negative value stores 10, while 12
            // is stored as given.
            set => Set(ref _gridSpacingWidth, value < _minimumGridSpaceSize ? _minimumGridSpaceSize : value);
        }

        private int _gridSpacingHeight = 1080;
        public int GridSpacingHeight
        {
            get => _gridSpacingHeight;
            set => Set(ref _gridSpacingHeight, value < _minimumGridSpaceSize ? _minimumGridSpaceSize : value);
        }

        #endregion

        #region Snapping options

        public bool CanSnapToGuideLines
        {
            get => (bool)GetValue(nameof(CanSnapToGuideLines));
            set
            {
                SetValueNoTrackUndo(value, nameof(CanSnapToGuideLines));
            }
        }

        public bool CanSnapToGridLines
        {
            get => (bool)GetValue(nameof(CanSnapToGridLines));
            set
            {
                SetValueNoTrackUndo(value, nameof(CanSnapToGridLines));
            }
        }

        public bool CanSnapToMarkerLines
        {
            get => (bool)GetValue(nameof(CanSnapToMarkerLines));
            set
            {
                SetValueNoTrackUndo(value, nameof(CanSnapToMarkerLines));
            }
        }

        public bool CanSnapToWindows
        {
            get => (bool)GetValue(nameof(CanSnapToWindows));
            set
            {
                SetValueNoTrackUndo(value, nameof(CanSnapToWindows));
            }
        }

        public bool CanSnapToOutputs
        {
            get => (bool)GetValue(nameof(CanSnapToOutputs));
            set
            {
                SetValueNoTrackUndo(value, nameof(CanSnapToOutputs));
            }
        }

        public bool CanSnapToWindowSourceCrops
        {
            get => (bool)GetValue(nameof(CanSnapToWindowSourceCrops));
            set
            {
                SetValueNoTrackUndo(value, nameof(CanSnapToWindowSourceCrops));
            }
        }

        public bool ShouldSnapToWindowSourceCrops
        {
            get => (bool)GetValue(nameof(ShouldSnapToWindowSourceCrops));
            set
            {
                SetValueNoTrackUndo(value, nameof(ShouldSnapToWindowSourceCrops));
            }
        }

        #endregion

        #region Bandwidth status bar bits

        private double _bandwidthUsedValue;
        private double _bandwidthUsedPercantage;
        public double BandwidthUsedValue
        {
            get => _bandwidthUsedValue;
            // Raises the change every time, even when the same value is assigned again, whereas
            // Set-based properties notify only on a real change.
            set { _bandwidthUsedValue = value; RaisePropertyChanged(nameof(BandwidthUsedValue)); }
        }
        public double BandwidthUsedPercentage
        {
            get => _bandwidthUsedPercantage;
            set { _bandwidthUsedPercantage = value; RaisePropertyChanged(nameof(BandwidthUsedPercentage)); }
        }

        /// <summary>
        /// Gives 0 when there is no configuration or variant.
        /// </summary>
        public double MaxBandwidthMpix => Configuration?.Variant?.MaxSystemBandwidthMpix ?? 0;

        #endregion
    }
}
