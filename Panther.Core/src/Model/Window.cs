/*
 * Models one window on a canvas and keeps nearly every setting in the base class's value store,
 * keyed by property name and seeded with defaults by the constructor. Canvas geometry comes from
 * CenterX, CenterY, Width and Height, and the Editor* members rescale it by the pixel mode read
 * from the injected application settings. Crop editing runs in two steps: CalculateSourceCropScale
 * pins the whole source on the canvas, and CalculateCropFromWindowIntersection then turns the
 * window's new bounds into crop values. ConvertToInputMap and ConvertToCroppedWindow move a crop
 * between the window and an input map of its connector, and the Parent setter keeps the parent's
 * Children list in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using MvvmCross.IoC;
using Panther.Core.Devices;
using Panther.Core.Devices.CustomTypeConverters;
using Panther.Core.Helpers;
using Panther.Core.Services;
using Panther.Core.ViewModels;

namespace Panther.Core.Model
{
    /// <summary>
    /// A window on a canvas showing one source (an input, an input map or a label). CenterX,
    /// CenterY, Width and Height are in canvas pixels; the Editor* members turn them into editor
    /// units by the current EditorPixelMode. A window may crop its source (SourceCrop*, in source
    /// pixels) and may be the child of another window, placed relative to it (Relative*).
    /// </summary>
    public class Window : DeviceModel, IPlaceableItem, ICanvasPosition, ISelectable, ISourceCrop
    {
        /// <summary>
        /// Number 3 formats as "Window3".
        /// </summary>
        public static readonly string NameFormat = "Window{0}";

        /// <summary>
        /// Seeds a default for each stored property that a getter reads with a direct cast. Members
        /// read through GetValue&lt;T&gt;, such as IsSelected, HasPositionError and the pixel
        /// sizes, get no default here.
        /// </summary>
        public Window()
        {
            RaiseEvents = false;
            // This is the same sentinel the Canvas setter stores for null, so a new window already
            // looks like one that was given null.
            SetValue(Canvas.NoCanvas, nameof(Canvas), Operation.DefaultValue, true, true);
            SetValue((IWindowSource)InputConnector.NoInputConnector, nameof(Input), Operation.DefaultValue, true, true);
            SetValue(0, nameof(CenterX), Operation.DefaultValue, true, true);
            SetValue(0, nameof(CenterY), Operation.DefaultValue, true, true);
            SetValue(0, nameof(Width), Operation.DefaultValue, true, true);
            SetValue(0, nameof(Height), Operation.DefaultValue, true, true);
            SetValue(0, nameof(Rotation), Operation.DefaultValue, true, true);
            SetValue(0, nameof(Zorder), Operation.DefaultValue, true, true);
            SetValue(0, nameof(FTB), Operation.DefaultValue, true, true);
            SetValue(PortableColor.FromRGB(0), nameof(BdrRGB), Operation.DefaultValue, true, true);
            SetValue(0, nameof(BdrPixWidth), Operation.DefaultValue, true, true);
            SetValue(HFlip.Off, nameof(HFlip), Operation.DefaultValue, true, true);
            SetValue(VFlip.Off, nameof(VFlip), Operation.DefaultValue, true, true);
            SetValue(SCFTB.Off, nameof(SCFTB), Operation.DefaultValue, true, true);
            SetValue(SCHShrink.Off, nameof(SCHShrink), Operation.DefaultValue, true, true);
            SetValue(SCVShrink.Off, nameof(SCVShrink), Operation.DefaultValue, true, true);
            SetValue(0, nameof(SCSpin), Operation.DefaultValue, true, true);
            SetValue(KeyingEnabled.Off, nameof(KeyingEnabled), Operation.DefaultValue, true, true);
            SetValue(0, nameof(KeyingYMax), Operation.DefaultValue, true, true);
            SetValue(0, nameof(KeyingYMin), Operation.DefaultValue, true, true);
            SetValue(0, nameof(KeyingYSoft), Operation.DefaultValue, true, true);
            SetValue(0, nameof(SourceCropLeft), Operation.DefaultValue, true, true);
            SetValue(0, nameof(SourceCropTop), Operation.DefaultValue, true, true);
            SetValue(0, nameof(SourceCropRight), Operation.DefaultValue, true, true);
            SetValue(0, nameof(SourceCropBottom), Operation.DefaultValue, true, true);
            // Normal, so IsLabelWindow starts false and ShouldMakeZOrderConsecutive starts true.
            SetValue(WindowType.Normal, nameof(Type), Operation.DefaultValue, true, true);
            SetValue((IPlaceableItem)NoParent, nameof(Parent), Operation.DefaultValue, true, true);
            // The relative values are seeded as 0.0, not 0, so the (double) casts in their getters
            // read back a double.
            SetValue(0.0, nameof(RelativeX), Operation.DefaultValue, true, true);
            SetValue(0.0, nameof(RelativeY), Operation.DefaultValue, true, true);
            SetValue(0.0, nameof(RelativeWidth), Operation.DefaultValue, true, true);
            SetValue(0.0, nameof(RelativeHeight), Operation.DefaultValue, true, true);
            SetValue(0, nameof(WDPQ), Operation.DefaultValue, true, true);
            SetValue(0, nameof(PhysicalCenterX), Operation.DefaultValue, true, true);
            SetValue(0, nameof(PhysicalCenterY), Operation.DefaultValue, true, true);
            SetValue(0, nameof(PhysicalWidth), Operation.DefaultValue, true, true);
            SetValue(0, nameof(PhysicalHeight), Operation.DefaultValue, true, true);
            SetValue(AccountForBezel.No, nameof(AccountForBezel), Operation.DefaultValue, true, true);
            SetValue(LabelEnabled.Off, nameof(LabelEnabled), Operation.DefaultValue, true, true);
            SetValue(LabelFormat.WindowAlias, nameof(LabelFormat), Operation.DefaultValue, true, true);
            SetValue(0, nameof(LabelPosition), Operation.DefaultValue, true, true);
            SetValue(string.Empty, nameof(LabelText), Operation.DefaultValue, true, true);
            SetValue(LabelColoursInvert.Off, nameof(LabelInverse), Operation.DefaultValue, true, true);
            SetValue(0, nameof(LabelBorderWidth), Operation.DefaultValue, true, true);
            SetValue(PortableColor.FromRGB(0), nameof(LabelBorderRGB), Operation.DefaultValue, true, true);
            // A new window starts visible and unlocked.
            SetValue(true, nameof(IsVisible), Operation.DefaultValue, true, true);
            SetValue(false, nameof(IsLocked), Operation.DefaultValue, true, true);
            RaiseEvents = true;
        }

        /// <summary>
        /// Called by ObjectCreator right after construction (parameters matched by name).
        /// </summary>
        public void Create(DeviceConfiguration configuration, int id)
        {
            // Configuration must be set before Inputs can list anything; until then Inputs is
            // empty.
            Configuration = configuration;
            Number = id;
        }

        [XmlIgnore]
        [MvxInject]
        public IApplicationService ApplicationService { get; set; }

        /// <summary>
        /// With no injected service or no settings this falls back to Canvas, so the Editor*
        /// members then equal the canvas values, since every bezel is 0.
        /// </summary>
        public PixelMode EditorPixelMode => ApplicationService?.ApplicationSettings?.EditorPixelMode ?? PixelMode.Canvas;

        #region Identity

        /// <summary>
        /// Kept through resets; FullName follows it.
        /// </summary>
        [DoNotResetProperty]
        [SerializationOrder(1)]
        public int Number
        {
            // Number is written without an undo step. FullName is notified only when
            // SetValueNoTrackUndo reports a change.
            get => (int)GetValue(nameof(Number));
            set { if (SetValueNoTrackUndo(value, nameof(Number))) RaisePropertyChanged(nameof(FullName)); }
        }

        /// <summary>
        /// The setter takes the first run of digits, so "Window12" sets Number 12.
        /// </summary>
        public override string FullName
        {
            // The name is rebuilt from Number on every read, so it always follows the number.
            get => string.Format(NameFormat, Number);
            set
            {
                // A null value counts as empty. Text with no digits matches nothing and leaves
                // Number unchanged. "Win-3a7" sets 3. A digit run too long for an int makes
                // int.Parse throw.
                var match = Regex.Match(value ?? string.Empty, @"(?<NUMBER>\d+)");
                if (match.Success)
                {
                    Number = int.Parse(match.Groups["NUMBER"].Value);
                }
            }
        }

        /// <summary>
        /// This class always reports false.
        /// </summary>
        public virtual bool IsFixed => false;

        public WindowType Type
        {
            get => (WindowType)GetValue(nameof(Type));
            // IsLabelWindow is derived from Type, so it is notified whenever Type changes.
            set { if (SetValue(value, nameof(Type))) RaisePropertyChanged(nameof(IsLabelWindow)); }
        }

        public bool IsLabelWindow => Type == WindowType.Label;

        #endregion

        #region Source

        /// <summary>
        /// The setter turns null into Canvas.NoCanvas, so readers never need a null check.
        /// </summary>
        [SerializationOrder(20)]
        [PropertyTypeConverter(typeof(ReferencedCanvasTypeConverter))]
        public Canvas Canvas
        {
            get => (Canvas)GetValue(nameof(Canvas));
            set => SetValue(value ?? Canvas.NoCanvas, nameof(Canvas));
        }

        /// <summary>
        /// Never null: no source is InputConnector.NoInputConnector.
        /// </summary>
        [SerializationOrder(30)]
        [KeyFrameType(KeyFrameType.Discrete)]
        [PropertyTypeConverter(typeof(ReferencedWindowSourceCachedTypeConverter))]
        public virtual IWindowSource Input
        {
            get => (IWindowSource)GetValue(nameof(Input));
            set
            {
                // Null becomes NoInputConnector. AdjustedResolution is read through Input, so it
                // is notified when the source changes.
                if (SetValue(value ?? InputConnector.NoInputConnector, nameof(Input)))
                {
                    RaisePropertyChanged(nameof(AdjustedResolution));
                }
            }
        }

        /// <summary>
        /// The sources this window can show, with "no input" first.
        /// </summary>
        public virtual IEnumerable<IWindowSource> Inputs
            => Configuration?.AllWindowSourcesPlusNoInput ?? Enumerable.Empty<IWindowSource>();

        /// <summary>
        /// Forwards to the current source. Input is never null, so this needs no guard.
        /// </summary>
        public (int Width, int Height, ScanType ScanType, double Fresh) AdjustedResolution => Input.AdjustedResolution;

        /// <summary>
        /// Window quality (scaler type) the window asks the unit for.
        /// </summary>
        public int WDPQ
        {
            get => (int)GetValue(nameof(WDPQ));
            set => SetValue(value, nameof(WDPQ));
        }

        /// <summary>
        /// A window cannot show an input that is source linked to input 1 of its card: it shows
        /// the linked group through input 1 instead.
        /// </summary>
        public void ApplySourceLinkRules()
        {
            // Only a VideoInputConnector whose IsSourceLinkedToIn1 is true and whose
            // SourceLinkedIn1 is an IWindowSource is replaced. Any other source is left as it is.
            // The swap goes through the Input setter, so it is tracked and notified like an edit.
            if (Input is VideoInputConnector { IsSourceLinkedToIn1: true } input && input.SourceLinkedIn1 is IWindowSource master)
            {
                Input = master;
            }
        }

        #endregion

        #region Geometry

        /// <summary>
        /// The geometry values interpolate linearly in the Layout key-frame group; Zorder is the
        /// exception and is discrete.
        /// </summary>
        [SerializationOrder(100)]
        [KeyFrameType(KeyFrameType.Linear, KeyFrameGroup.Layout)]
        public int CenterX
        {
            get => (int)GetValue(nameof(CenterX));
            set => SetValue(value, nameof(CenterX));
        }

        [SerializationOrder(110)]
        [KeyFrameType(KeyFrameType.Linear, KeyFrameGroup.Layout)]
        public int CenterY
        {
            get => (int)GetValue(nameof(CenterY));
            set => SetValue(value, nameof(CenterY));
        }

        [SerializationOrder(120)]
        [KeyFrameType(KeyFrameType.Linear, KeyFrameGroup.Layout)]
        public int Width
        {
            get => (int)GetValue(nameof(Width));
            set => SetValue(value, nameof(Width));
        }

        [SerializationOrder(130)]
        [KeyFrameType(KeyFrameType.Linear, KeyFrameGroup.Layout)]
        public int Height
        {
            get => (int)GetValue(nameof(Height));
            set => SetValue(value, nameof(Height));
        }

        [SerializationOrder(140)]
        [KeyFrameType(KeyFrameType.Linear, KeyFrameGroup.Layout)]
        public int Rotation
        {
            get => (int)GetValue(nameof(Rotation));
            // RotateDeg aliases Rotation, so it is notified with it.
            set { if (SetValue(value, nameof(Rotation))) RaisePropertyChanged(nameof(RotateDeg)); }
        }

        /// <summary>
        /// Rotation by the name the editor and the VWP units use.
        /// </summary>
        public int RotateDeg
        {
            // Writes go through the Rotation setter, so they are tracked and notified like any
            // other rotation change.
            get => Rotation;
            set => Rotation = value;
        }

        /// <summary>
        /// Sets the rotation without an undo step (while the source crop is edited unrotated).
        /// </summary>
        public int RotateDegNoTracking
        {
            get => Rotation;
            // Writes the Rotation key directly, skipping the tracked setter, but still notifies
            // RotateDeg.
            set { if (SetValueNoTrackUndo(value, nameof(Rotation))) RaisePropertyChanged(nameof(RotateDeg)); }
        }

        [SerializationOrder(150)]
        [KeyFrameType(KeyFrameType.Discrete, KeyFrameGroup.Layout)]
        public virtual int Zorder
        {
            // A plain stored value that the canvas renumbering may rewrite, unless
            // ShouldMakeZOrderConsecutive is false.
            get => (int)GetValue(nameof(Zorder));
            set => SetValue(value, nameof(Zorder));
        }

        /// <summary>
        /// Label windows keep their own place above their parent, so the canvas renumbering leaves
        /// them out.
        /// </summary>
        public bool ShouldMakeZOrderConsecutive => !IsLabelWindow;

        /// <summary>
        /// VWP and MWP units name the geometry CanWidth, CanHeight, CanXCentre and CanYCentre.
        /// </summary>
        public int CanWidth { get => Width; set => Width = value; }
        /// <summary>
        /// Each alias reads and writes through the main property, so tracking and notifications
        /// stay the same.
        /// </summary>
        public int CanHeight { get => Height; set => Height = value; }
        public int CanXCentre { get => CenterX; set => CenterX = value; }
        public int CanYCentre { get => CenterY; set => CenterY = value; }

        /// <summary>
        /// The physical geometry is stored on its own. Nothing in this class derives it from the
        /// canvas geometry, and the Editor* members do not read it.
        /// </summary>
        public int PhysicalCenterX
        {
            get => (int)GetValue(nameof(PhysicalCenterX));
            set => SetValue(value, nameof(PhysicalCenterX));
        }

        public int PhysicalCenterY
        {
            get => (int)GetValue(nameof(PhysicalCenterY));
            set => SetValue(value, nameof(PhysicalCenterY));
        }

        public int PhysicalWidth
        {
            get => (int)GetValue(nameof(PhysicalWidth));
            set => SetValue(value, nameof(PhysicalWidth));
        }

        public int PhysicalHeight
        {
            get => (int)GetValue(nameof(PhysicalHeight));
            set => SetValue(value, nameof(PhysicalHeight));
        }

        public AccountForBezel AccountForBezel
        {
            get => (AccountForBezel)GetValue(nameof(AccountForBezel));
            set => SetValue(value, nameof(AccountForBezel));
        }

        /// <summary>
        /// The canvas area the rotated window covers.
        /// </summary>
        public PortableRect GetBoundingBox()
        {
            // Starts from the unrotated canvas rectangle, so at rotation 0 the result is simply
            // the window's own bounds.
            var rect = new TransformableRect(CanvasLeft, CanvasTop, CanvasWidth, CanvasHeight);
            rect.RotateTransform(Rotation);
            return rect.BoundingBox;
        }

        /// <summary>
        /// The point of this window's centre turned by rotation degrees about (cx, cy).
        /// </summary>
        public PortablePoint GetRotatedPoint(int rotation, double cx, double cy)
            => new PortableTransformablePoint(CanvasCenterX, CanvasCenterY).RotateTransform(rotation, cx, cy);

        #endregion

        #region Appearance

        /// <summary>
        /// Fade to black, 0 (none) to 100 percent.
        /// </summary>
        [SerializationOrder(200)]
        [KeyFrameType(KeyFrameType.Linear, KeyFrameGroup.Layout)]
        public int FTB
        {
            // Linear key frames let a fade move smoothly between its stored percentages.
            get => (int)GetValue(nameof(FTB));
            set => SetValue(value, nameof(FTB));
        }

        [SerializationOrder(210)]
        [KeyFrameType(KeyFrameType.Linear, KeyFrameGroup.Layout)]
        [PropertyTypeConverter(typeof(PortableColorRGBStringTypeConverter))]
        public PortableColor BdrRGB
        {
            // The converter stores the colour as an RGB string.
            get => (PortableColor)GetValue(nameof(BdrRGB));
            set => SetValue(value, nameof(BdrRGB));
        }

        [SerializationOrder(220)]
        [KeyFrameType(KeyFrameType.Linear, KeyFrameGroup.Layout)]
        public int BdrPixWidth
        {
            get => (int)GetValue(nameof(BdrPixWidth));
            set => SetValue(value, nameof(BdrPixWidth));
        }

        /// <summary>
        /// The flips switch at a key frame instead of blending, because they are discrete.
        /// </summary>
        [KeyFrameType(KeyFrameType.Discrete, KeyFrameGroup.Layout)]
        public HFlip HFlip
        {
            get => (HFlip)GetValue(nameof(HFlip));
            set => SetValue(value, nameof(HFlip));
        }

        [KeyFrameType(KeyFrameType.Discrete, KeyFrameGroup.Layout)]
        public VFlip VFlip
        {
            get => (VFlip)GetValue(nameof(VFlip));
            set => SetValue(value, nameof(VFlip));
        }

        /// <summary>
        /// The SC* and Keying* values carry no key-frame attribute, unlike the layout values above.
        /// </summary>
        public SCFTB SCFTB
        {
            get => (SCFTB)GetValue(nameof(SCFTB));
            set => SetValue(value, nameof(SCFTB));
        }

        public SCHShrink SCHShrink
        {
            get => (SCHShrink)GetValue(nameof(SCHShrink));
            set => SetValue(value, nameof(SCHShrink));
        }

        public SCVShrink SCVShrink
        {
            get => (SCVShrink)GetValue(nameof(SCVShrink));
            set => SetValue(value, nameof(SCVShrink));
        }

        public int SCSpin
        {
            get => (int)GetValue(nameof(SCSpin));
            set => SetValue(value, nameof(SCSpin));
        }

        public KeyingEnabled KeyingEnabled
        {
            get => (KeyingEnabled)GetValue(nameof(KeyingEnabled));
            set => SetValue(value, nameof(KeyingEnabled));
        }

        public int KeyingYMax
        {
            get => (int)GetValue(nameof(KeyingYMax));
            set => SetValue(value, nameof(KeyingYMax));
        }

        public int KeyingYMin
        {
            get => (int)GetValue(nameof(KeyingYMin));
            set => SetValue(value, nameof(KeyingYMin));
        }

        public int KeyingYSoft
        {
            get => (int)GetValue(nameof(KeyingYSoft));
            set => SetValue(value, nameof(KeyingYSoft));
        }

        #endregion

        #region Label (MWP)

        public LabelEnabled LabelEnabled
        {
            get => (LabelEnabled)GetValue(nameof(LabelEnabled));
            set => SetValue(value, nameof(LabelEnabled));
        }

        public LabelFormat LabelFormat
        {
            get => (LabelFormat)GetValue(nameof(LabelFormat));
            set => SetValue(value, nameof(LabelFormat));
        }

        /// <summary>
        /// Lists every LabelFormat value; Enum.GetValues builds a new array on each read.
        /// </summary>
        public virtual LabelFormat[] SupportedLabelFormats => (LabelFormat[])Enum.GetValues(typeof(LabelFormat));

        /// <summary>
        /// An alignment index; 9 places the label at an absolute position.
        /// </summary>
        public int LabelPosition
        {
            // Stored as a plain int; nothing here checks its range.
            get => (int)GetValue(nameof(LabelPosition));
            set => SetValue(value, nameof(LabelPosition));
        }

        public string LabelText
        {
            // Unlike Canvas and Input, this setter does not replace null.
            get => (string)GetValue(nameof(LabelText));
            set => SetValue(value, nameof(LabelText));
        }

        public LabelColoursInvert LabelInverse
        {
            get => (LabelColoursInvert)GetValue(nameof(LabelInverse));
            set => SetValue(value, nameof(LabelInverse));
        }

        public int LabelBorderWidth
        {
            get => (int)GetValue(nameof(LabelBorderWidth));
            set => SetValue(value, nameof(LabelBorderWidth));
        }

        [PropertyTypeConverter(typeof(PortableColorRGBStringTypeConverter))]
        public PortableColor LabelBorderRGB
        {
            get => (PortableColor)GetValue(nameof(LabelBorderRGB));
            set => SetValue(value, nameof(LabelBorderRGB));
        }

        #endregion

        #region Source crop

        /// <summary>
        /// The four crop values are in pixels of the shown source. For an input map they are
        /// measured inside the map, not inside the connector's full frame.
        /// </summary>
        [KeyFrameType(KeyFrameType.Linear, KeyFrameGroup.Layout)]
        public int SourceCropLeft
        {
            get => (int)GetValue(nameof(SourceCropLeft));
            set => SetValue(value, nameof(SourceCropLeft));
        }

        [KeyFrameType(KeyFrameType.Linear, KeyFrameGroup.Layout)]
        public int SourceCropTop
        {
            get => (int)GetValue(nameof(SourceCropTop));
            set => SetValue(value, nameof(SourceCropTop));
        }

        [KeyFrameType(KeyFrameType.Linear, KeyFrameGroup.Layout)]
        public int SourceCropRight
        {
            get => (int)GetValue(nameof(SourceCropRight));
            set => SetValue(value, nameof(SourceCropRight));
        }

        [KeyFrameType(KeyFrameType.Linear, KeyFrameGroup.Layout)]
        public int SourceCropBottom
        {
            get => (int)GetValue(nameof(SourceCropBottom));
            set => SetValue(value, nameof(SourceCropBottom));
        }

        /// <summary>
        /// Offset of the shown source inside its connector's frame: an input map's position, 0 for
        /// a connector.
        /// </summary>
        private (int X, int Y, int Right, int Bottom) SourceOffset
            => Input is InputMap map
                ? (map.MapX, map.MapY, map.InputConnector.ActualResolution.Item1 - map.MapX - map.MapWidth,
                    map.InputConnector.ActualResolution.Item2 - map.MapY - map.MapHeight)
                : (0, 0, 0, 0);

        /// <summary>
        /// The crop measured in the connector's full frame: for an input map the map's own offset
        /// is added to the window's crop.
        /// </summary>
        public int ActualSourceCropLeft
        {
            // SourceOffset gives the map's distance from each connector edge. A map at X 100, 800
            // wide, on a 1920 wide connector has right offset 1920 - 100 - 800 = 1020. A window
            // crop of left 10 then reads as actual left 110.
            get => SourceCropLeft + SourceOffset.X;
            // The inverse of the getter, so writing back a value that was read leaves the stored
            // crop unchanged.
            set => SourceCropLeft = value - SourceOffset.X;
        }

        public int ActualSourceCropTop
        {
            get => SourceCropTop + SourceOffset.Y;
            set => SourceCropTop = value - SourceOffset.Y;
        }

        public int ActualSourceCropRight
        {
            // The right and bottom offsets come from the connector's ActualResolution minus the
            // map's far edge.
            get => SourceCropRight + SourceOffset.Right;
            set => SourceCropRight = value - SourceOffset.Right;
        }

        public int ActualSourceCropBottom
        {
            get => SourceCropBottom + SourceOffset.Bottom;
            set => SourceCropBottom = value - SourceOffset.Bottom;
        }

        /// <summary>
        /// Kept in a field, not the value store, like the other editor-only flags below.
        /// </summary>
        private bool _isSourceCropping;

        /// <summary>
        /// True while the crop is edited on the canvas.
        /// </summary>
        public bool IsSourceCropping
        {
            get => _isSourceCropping;
            set => Set(ref _isSourceCropping, value);
        }

        /// <summary>
        /// Size of the shown part of the source, in source pixels.
        /// </summary>
        public int Source_CropWidth => Input.AdjustedResolution.Width - SourceCropLeft - SourceCropRight;

        /// <summary>
        /// The source size comes from AdjustedResolution; a 1920 wide source with left 100 and
        /// right 20 shows 1800. Crops larger than the source make the result negative.
        /// </summary>
        public int Source_CropHeight => Input.AdjustedResolution.Height - SourceCropTop - SourceCropBottom;

        /// <summary>
        /// Canvas pixels per source pixel.
        /// </summary>
        public double Source_CropScaleX { get; set; } = 1;

        /// <summary>
        /// Both scales start at 1 until CalculateSourceCropScale runs.
        /// </summary>
        public double Source_CropScaleY { get; set; } = 1;

        /// <summary>
        /// Where the edges of the whole (uncropped) source lie on the canvas; fixed while the crop
        /// is edited, so moving the window over them changes the crop.
        /// </summary>
        public int Source_Crop_SourceLeft { get; set; }

        /// <summary>
        /// These four are set only by CalculateSourceCropScale. CalculateCropFromWindowIntersection
        /// reads them, so they must come from a scale run made before the window moved.
        /// </summary>
        public int Source_Crop_SourceTop { get; set; }

        public int Source_Crop_SourceRight { get; set; }

        public int Source_Crop_SourceBottom { get; set; }

        /// <summary>
        /// Takes the scale from the window size and the crop, and places the whole source on the
        /// canvas around the window. E.g. a 960 wide window showing 480 source pixels with 100
        /// cropped left has scale 2 and the source's left edge 200 left of the window.
        /// </summary>
        public void CalculateSourceCropScale()
        {
            // An empty or negative shown size leaves the scale at 1 instead of dividing by it. A
            // 1080 high window showing 540 source rows gets scale 2.
            Source_CropScaleX = Source_CropWidth > 0 ? (double)CanvasWidth / Source_CropWidth : 1;
            Source_CropScaleY = Source_CropHeight > 0 ? (double)CanvasHeight / Source_CropHeight : 1;

            // Math.Round uses banker's rounding by default. With window left 500, crop 100 and
            // scale 2, the source's left edge is 500 - 200 = 300.
            Source_Crop_SourceLeft = (int)Math.Round(CanvasLeft - SourceCropLeft * Source_CropScaleX);
            Source_Crop_SourceTop = (int)Math.Round(CanvasTop - SourceCropTop * Source_CropScaleY);
            // The right and bottom edges are pushed outwards by the cropped amount, the mirror
            // image of left and top.
            Source_Crop_SourceRight = (int)Math.Round(CanvasRight + SourceCropRight * Source_CropScaleX);
            Source_Crop_SourceBottom = (int)Math.Round(CanvasBottom + SourceCropBottom * Source_CropScaleY);
        }

        /// <summary>
        /// The crop after the window was moved or resized over the placed source: what of the
        /// source lies outside the window is cropped, never less than nothing.
        /// </summary>
        public void CalculateCropFromWindowIntersection()
        {
            // Reverses the placement using the pinned edges. Source left 300, window now at 360,
            // scale 2 gives crop 30. A window moved to 250 would give -25, which Math.Max clamps
            // to 0, so a crop never goes below nothing.
            SourceCropLeft = Math.Max(0, (int)Math.Round((CanvasLeft - Source_Crop_SourceLeft) / Source_CropScaleX));
            SourceCropTop = Math.Max(0, (int)Math.Round((CanvasTop - Source_Crop_SourceTop) / Source_CropScaleY));
            SourceCropRight = Math.Max(0, (int)Math.Round((Source_Crop_SourceRight - CanvasRight) / Source_CropScaleX));
            SourceCropBottom = Math.Max(0, (int)Math.Round((Source_Crop_SourceBottom - CanvasBottom) / Source_CropScaleY));
        }

        /// <summary>
        /// Shows the cropped part through a free input map of the connector instead: the map takes
        /// the crop rectangle and the window's own crop is cleared. Nothing happens without a crop
        /// or without a free map.
        /// </summary>
        public void ConvertToInputMap()
        {
            // Only a video input connector can hand its crop to a map. A window already showing an
            // input map, or any other source, returns here.
            if (Input is not WindowSourceVideoInputConnector connector)
            {
                return;
            }

            // Takes the first free map in InputMaps order.
            var map = connector.InputMaps.FirstOrDefault(m => m.IsFree);
            // A bitwise OR of the four values is zero only when every crop is zero, so an
            // uncropped window is left alone.
            if (map is null || (SourceCropLeft | SourceCropTop | SourceCropRight | SourceCropBottom) == 0)
            {
                return;
            }

            // Uses the connector's ActualResolution. On 1920x1080 with crops 100, 50, 200 and 30,
            // the map becomes X 100, Y 50, 1620 wide and 1000 high.
            var (width, height, _, _) = connector.ActualResolution;
            map.MapX = SourceCropLeft;
            map.MapY = SourceCropTop;
            map.MapWidth = width - SourceCropLeft - SourceCropRight;
            map.MapHeight = height - SourceCropTop - SourceCropBottom;

            // The crop is cleared before the source switches, so the window shows the whole map
            // rather than cropping it again.
            SourceCropLeft = SourceCropTop = SourceCropRight = SourceCropBottom = 0;
            // Goes through the Input setter, so the switch is tracked and AdjustedResolution is
            // notified.
            Input = map;
        }

        /// <summary>
        /// The reverse of ConvertToInputMap: the window shows the map's connector cropped to the
        /// map, and the map is freed.
        /// </summary>
        public void ConvertToCroppedWindow()
        {
            if (Input is not InputMap map)
            {
                return;
            }

            var left = ActualSourceCropLeft;
            var top = ActualSourceCropTop;
            var right = ActualSourceCropRight;
            var bottom = ActualSourceCropBottom;

            // From here SourceOffset is zero, so the plain crop values equal the actual ones read
            // above.
            Input = map.InputConnector;
            SourceCropLeft = left;
            SourceCropTop = top;
            SourceCropRight = right;
            SourceCropBottom = bottom;

            // Zeroes the map's rectangle after the window has taken over the crop.
            map.MapX = map.MapY = map.MapWidth = map.MapHeight = 0;
        }

        #endregion

        #region Parent and children

        /// <summary>
        /// No parent is DeviceModel.NoParent. Setting a parent moves this window into its
        /// Children.
        /// </summary>
        [PropertyTypeConverter(typeof(ReferencedWindowTypeConverter))]
        public IPlaceableItem Parent
        {
            get => (IPlaceableItem)GetValue(nameof(Parent));
            set
            {
                // The old parent is captured first, because SetValue overwrites it.
                var old = Parent;
                value ??= NoParent;
                // The lists are touched only when the parent really changes, so setting the same
                // parent again does nothing.
                if (SetValue(value, nameof(Parent)))
                {
                    // The null-conditional calls allow an old parent, or an old Children list,
                    // that is null.
                    old?.Children?.Remove(this);
                    // Clearing the parent adds nothing. A null Children list makes the comparison
                    // false, so nothing is added, and the Contains check prevents a duplicate
                    // entry.
                    if (value != NoParent && value.Children?.Contains(this) == false)
                    {
                        value.Children.Add(this);
                    }

                    // IsParent on the parent is not notified here; only this window's IsChild is.
                    RaisePropertyChanged(nameof(IsChild));
                }
            }
        }

        /// <summary>
        /// A plain list. Adding to it directly does not set the child's Parent; only the Parent
        /// setter keeps both sides in step.
        /// </summary>
        public List<IPlaceableItem> Children { get; set; } = new List<IPlaceableItem>();

        /// <summary>
        /// Checks both null and NoParent, so the result also holds before a parent has ever been
        /// assigned.
        /// </summary>
        public bool IsChild => Parent != null && Parent != NoParent;

        /// <summary>
        /// Computed from the list on each read.
        /// </summary>
        public bool IsParent => Children.Count > 0;

        /// <summary>
        /// Position and size relative to the parent: offset of the centre from the parent's centre
        /// and size, in parent sizes (e.g. 0.25 is a quarter of the parent).
        /// </summary>
        [KeyFrameType(KeyFrameType.Linear, KeyFrameGroup.Layout, isChildOnly: true)]
        public double RelativeX
        {
            // Key-framed only for child windows, as the isChildOnly flag marks; a top-level window
            // does not animate these.
            get => (double)GetValue(nameof(RelativeX));
            set => SetValue(value, nameof(RelativeX));
        }

        [KeyFrameType(KeyFrameType.Linear, KeyFrameGroup.Layout, isChildOnly: true)]
        public double RelativeY
        {
            get => (double)GetValue(nameof(RelativeY));
            set => SetValue(value, nameof(RelativeY));
        }

        [KeyFrameType(KeyFrameType.Linear, KeyFrameGroup.Layout, isChildOnly: true)]
        public double RelativeWidth
        {
            get => (double)GetValue(nameof(RelativeWidth));
            set => SetValue(value, nameof(RelativeWidth));
        }

        [KeyFrameType(KeyFrameType.Linear, KeyFrameGroup.Layout, isChildOnly: true)]
        public double RelativeHeight
        {
            get => (double)GetValue(nameof(RelativeHeight));
            set => SetValue(value, nameof(RelativeHeight));
        }

        #endregion

        #region Editor state

        public bool IsSelected
        {
            // Selection is editor state, so it is written without an undo step; unseeded, it reads
            // through GetValue<bool>.
            get => GetValue<bool>(nameof(IsSelected));
            set => SetValueNoTrackUndo(value, nameof(IsSelected));
        }

        /// <summary>
        /// The editor flags in fields are set with Set, not SetValue, so they bypass the value
        /// store.
        /// </summary>
        private bool _isChecked;

        /// <summary>
        /// Picked for the storyboard being edited.
        /// </summary>
        public bool IsChecked
        {
            get => _isChecked;
            set => Set(ref _isChecked, value);
        }

        private bool _isMissingFromStoryBoard;

        public bool IsMissingFromStoryBoard
        {
            get => _isMissingFromStoryBoard;
            set => Set(ref _isMissingFromStoryBoard, value);
        }

        private bool _isAudioFollowed;

        /// <summary>
        /// The canvas's audio follows this window.
        /// </summary>
        public bool IsAudioFollowed
        {
            get => _isAudioFollowed;
            set => Set(ref _isAudioFollowed, value);
        }

        public bool IsLocked
        {
            get => (bool)GetValue(nameof(IsLocked));
            set => SetValueNoTrackUndo(value, nameof(IsLocked));
        }

        public bool IsVisible
        {
            get => (bool)GetValue(nameof(IsVisible));
            set => SetValueNoTrackUndo(value, nameof(IsVisible));
        }

        /// <summary>
        /// A plain flag with no notification.
        /// </summary>
        public bool IsVisualDirty { get; set; }

        public bool HasPositionError
        {
            get => GetValue<bool>(nameof(HasPositionError));
            set => SetValueNoTrackUndo(value, nameof(HasPositionError));
        }

        public PortablePoint InitialDropPoint { get; set; }

        public bool ShouldSnapToBezel => true;

        /// <summary>
        /// Compares canvas references, so only a message about this window's own canvas instance
        /// matches, not an equal copy.
        /// </summary>
        public bool ShouldUpdateWallPixelSize(WallPixelSizeChangingMessage obj) => ReferenceEquals(obj.Canvas, Canvas);

        #endregion

        #region Editor geometry

        /// <summary>
        /// Physical mode scales the top edge by the physical pixel size. Centre 540, height 200 and
        /// size 0.5 give (540 - 100) * 0.5 = 220. It halves with 2.0, so for odd heights it differs
        /// from CanvasTop: centre 100, height 41 gives 79.5 here and 80 there. Any other mode gives
        /// 0.
        /// </summary>
        public double EditorTop => EditorPixelMode switch
        {
            PixelMode.Physical => (CanvasCenterY - CanvasHeight / 2.0) * PhysicalYPixelSize - BezelTop,
            PixelMode.Canvas => CanvasTop - BezelTop,
            _ => 0
        };

        /// <summary>
        /// Mirrors EditorTop, using the X pixel size.
        /// </summary>
        public double EditorLeft => EditorPixelMode switch
        {
            PixelMode.Physical => (CanvasCenterX - CanvasWidth / 2.0) * PhysicalXPixelSize - BezelLeft,
            PixelMode.Canvas => CanvasLeft - BezelLeft,
            _ => 0
        };

        /// <summary>
        /// Physical mode multiplies the width by the X pixel size; Canvas mode returns it
        /// unchanged.
        /// </summary>
        public double EditorWidth => EditorPixelMode switch
        {
            PixelMode.Physical => CanvasWidth * PhysicalXPixelSize,
            PixelMode.Canvas => CanvasWidth,
            _ => 0
        };

        public double EditorHeight => EditorPixelMode switch
        {
            PixelMode.Physical => CanvasHeight * PhysicalYPixelSize,
            PixelMode.Canvas => CanvasHeight,
            _ => 0
        };

        /// <summary>
        /// Bezels are always 0, so the full sizes equal EditorWidth and EditorHeight.
        /// </summary>
        public double EditorWidthFull => EditorWidth + BezelLeft + BezelRight;

        public double EditorHeightFull => EditorHeight + BezelTop + BezelBottom;

        public double OldWallXPixelSize
        {
            get => GetValue<double>(nameof(OldWallXPixelSize));
            set => SetValueNoTrackUndo(value, nameof(OldWallXPixelSize));
        }

        public double OldWallYPixelSize
        {
            get => GetValue<double>(nameof(OldWallYPixelSize));
            set => SetValueNoTrackUndo(value, nameof(OldWallYPixelSize));
        }

        public double WallXPixelSize
        {
            get => GetValue<double>(nameof(WallXPixelSize));
            set => SetValueNoTrackUndo(value, nameof(WallXPixelSize));
        }

        public double WallYPixelSize
        {
            get => GetValue<double>(nameof(WallYPixelSize));
            set => SetValueNoTrackUndo(value, nameof(WallYPixelSize));
        }

        public double PhysicalXPixelSize
        {
            get => GetValue<double>(nameof(PhysicalXPixelSize));
            set => SetValueNoTrackUndo(value, nameof(PhysicalXPixelSize));
        }

        public double PhysicalYPixelSize
        {
            get => GetValue<double>(nameof(PhysicalYPixelSize));
            set => SetValueNoTrackUndo(value, nameof(PhysicalYPixelSize));
        }

        /// <summary>
        /// These X and Y members all return the stored physical pixel size.
        /// </summary>
        public double XPixelSize => PhysicalXPixelSize;

        public double YPixelSize => PhysicalYPixelSize;

        public double CalculatedXPixelSize => PhysicalXPixelSize;

        public double CalculatedYPixelSize => PhysicalYPixelSize;

        public double AspectRatio
        {
            get => GetValue<double>(nameof(AspectRatio));
            set => SetValueNoTrackUndo(value, nameof(AspectRatio));
        }

        public double CanvasAspectRatio
        {
            get => GetValue<double>(nameof(CanvasAspectRatio));
            set => SetValueNoTrackUndo(value, nameof(CanvasAspectRatio));
        }

        /// <summary>
        /// Ratios are height over width; a zero width gives 0.
        /// </summary>
        public void CaptureAspectRatio()
        {
            // Both ratios are height over width. A 1920 by 1080 window gives 0.5625. In physical
            // mode AspectRatio also reflects any difference between the X and Y pixel sizes.
            AspectRatio = EditorWidth == 0 ? 0 : EditorHeight / EditorWidth;
            CanvasAspectRatio = CanvasWidth == 0 ? 0 : (double)CanvasHeight / CanvasWidth;
        }

        /// <summary>
        /// Windows have no bezels: the bezel members are 0 and ignore writes.
        /// </summary>
        public int BezelLeft { get => 0; set { } }
        public int BezelTop { get => 0; set { } }
        public int BezelRight { get => 0; set { } }
        public int BezelBottom { get => 0; set { } }
        public int PhysicalBezelTop { get => 0; set { } }
        public int PhysicalBezelBottom { get => 0; set { } }
        public int PhysicalBezelLeft { get => 0; set { } }
        public int PhysicalBezelRight { get => 0; set { } }

        /// <summary>
        /// Only these four editor positions and sizes are notified after the base class update.
        /// </summary>
        public override void UpdatePixelMode()
        {
            base.UpdatePixelMode();
            RaisePropertyChanged(nameof(EditorTop));
            RaisePropertyChanged(nameof(EditorLeft));
            RaisePropertyChanged(nameof(EditorWidth));
            RaisePropertyChanged(nameof(EditorHeight));
        }

        #endregion

        #region Canvas geometry

        /// <summary>
        /// The Canvas* aliases write through the main setters, so they are tracked and notified
        /// like direct edits.
        /// </summary>
        public int CanvasCenterX { get => CenterX; set => CenterX = value; }
        public int CanvasCenterY { get => CenterY; set => CenterY = value; }
        public int CanvasWidth { get => Width; set => Width = value; }
        public int CanvasHeight { get => Height; set => Height = value; }
        public int CanvasRotation { get => Rotation; set => Rotation = value; }

        /// <summary>
        /// Integer halving puts the odd unit on the right or bottom: centre 100, width 41 gives
        /// left 80 and right 121.
        /// </summary>
        public int CanvasLeft => CanvasCenterX - CanvasWidth / 2;
        /// <summary>
        /// Halves the height the same way CanvasLeft halves the width.
        /// </summary>
        public int CanvasTop => CanvasCenterY - CanvasHeight / 2;
        /// <summary>
        /// Right and bottom are built from left and top plus the size, so they stay consistent with
        /// that halving.
        /// </summary>
        public int CanvasRight => CanvasLeft + CanvasWidth;
        public int CanvasBottom => CanvasTop + CanvasHeight;

        /// <summary>
        /// A window has no bezel in canvas units either.
        /// </summary>
        public int CanvasBezelLeft => 0;
        public int CanvasBezelTop => 0;
        public int CanvasBezelRight => 0;
        public int CanvasBezelBottom => 0;

        #endregion
    }
}
