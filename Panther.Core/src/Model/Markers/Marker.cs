/*
 * Abstract base for shape markers placed on a canvas, with every setting held in the DeviceModel
 * value store through GetValue and SetValue. The constructor seeds defaults with change events off
 * and subscribes to undo/redo-complete messages, and OnClosing drops that subscription. Create
 * must then be called to attach the configuration, assign the number and write the subclass's type
 * ID into MarkerType. The Editor* properties turn the canvas-space center and size into editor
 * coordinates according to the application's EditorPixelMode. HasFill, FillColorTemp and FillColor
 * update one another so that fill can be switched off and back on without losing the last color.
 */
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Devices.CustomTypeConverters;
using Panther.Core.Services;
using Panther.Core.ViewModels;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Panther.Core.Model.Markers
{
    public abstract class Marker : DeviceModel, IPlaceableItem, ICanvasPosition, ISelectable
    {
        /// <summary>
        /// The name format to create a new marker "Marker{0}"
        /// </summary>
        public static readonly string NameFormat = "Marker{0}";

        /// <summary>
        /// this message token is used to unsubscribe from undo/redo complete messages
        /// </summary>
        private MvxSubscriptionToken _undoRedoCompleteMessageToken;
        /// <summary>
        /// Gets the marker type string
        /// </summary>
        /// <returns></returns>
        protected abstract string GetMarkerType();

        public abstract string DisplayType { get; }

        public abstract string IconText { get; }

        /// <summary>
        /// Prefix for FullName, so a marker numbered 3 reads "Marker3", matching NameFormat.
        /// </summary>
        public string Name { get; set; } = "Marker";

        /// <summary>
        /// Defaults are written with this.SetValue rather than through the property setters, so the
        /// fill-syncing and change-raising logic in those setters does not run during construction.
        /// </summary>
        public Marker()
        {
            // Don't raise change on property events until the object is created            
            RaiseEvents = false;

            // Listed in Rough order             
            this.SetValue<string>(Marker.NULL, nameof(MarkerType));
            this.SetValue<Canvas>(Canvas.NoCanvas, nameof(Canvas));
            this.SetValue<bool>(true, nameof(HasFill));
            this.SetValue<PortableColor>(new PortableColor() { ARGB = 0 }, nameof(FillColor));
            // FillColorTemp starts with the value just stored for FillColor, so switching HasFill
            // off and on again restores that default color.
            this.SetValue<PortableColor>(FillColor, nameof(FillColorTemp));

            this.SetValue<PortableColor>(new PortableColor() { ARGB = 0 }, nameof(BorderColor));
            this.SetValue<PortableColor>(new PortableColor() { ARGB = 0 }, nameof(TextColor));
            this.SetValue<int>(0, nameof(BorderThickness));
            this.SetValue<bool>(true, nameof(IsAliasShown));

            this.SetValue<string>("", nameof(Text));
            this.SetValue<int>(0, nameof(TextFontSize));
            this.SetValue<HorizontalAlignment>(HorizontalAlignment.Center, nameof(HorizontalAlignment));
            this.SetValue<VerticalAlignment>(VerticalAlignment.Middle, nameof(VerticalAlignment));

            // These are normally for the editor only and don't need to persist to the device.
            this.SetValue<bool>(true, nameof(IsVisible));
            this.SetValue<bool>(false, nameof(IsLocked));


            // The token is kept so OnClosing can unsubscribe; without that, the messenger would
            // keep delivering undo/redo messages to a closed marker.
            _undoRedoCompleteMessageToken = Mvx.IoCProvider.Resolve<IMvxMessenger>()
                .Subscribe<Devices.UndoRedoCompleteMessage>(OnUndoRedoComplete);
            // Raise property changed events since this object is now created.
            RaiseEvents = true;
        }

        /// <summary>
        /// Changes the Aspect Ratio if the undo/redo messes up the aspect ratio
        /// </summary>
        /// <param name="obj"></param>
        private void OnUndoRedoComplete(UndoRedoCompleteMessage obj)
        {
            // Undo or redo can restore Width and Height without going through the editor, so both
            // stored ratios are recomputed from the restored size.
            CaptureAspectRatio();
            // EditorBorderThickness is derived from BorderThickness and WallXPixelSize, so
            // bindings are told to re-read it after an undo or redo.
            RaisePropertyChanged(nameof(EditorBorderThickness));
        }

        /// <summary>
        /// Create method for the markers
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="number"></param>
        public void Create(DeviceConfiguration configuration, int number)
        {
            // Configuration is set before Number and MarkerType, so it is already in place when
            // those setters run.
            this.Configuration = configuration;
            this.Number = number;

            // The concrete subclass decides the type string, for example "Rectangle" for
            // RectangleMarker.
            MarkerType = GetMarkerType();
        }

        /// <summary>
        /// Called when the onject is going to be closed
        /// </summary>
        protected override void OnClosing()
        {
            // The token is passed by ref so the call can update the stored field; if Messenger is
            // null, no unsubscribe is attempted.
            this.Messenger?.UnsubscribeGuarded(ref _undoRedoCompleteMessageToken);
            base.OnClosing();
        }

        /// <summary>
        /// Called when the object is closed
        /// </summary>
        protected override void OnClosed()
        {            
            base.OnClosed();
        }

        #region IPlaceableItem Editor Coversion
        public bool IsSelected 
        {
            get { return GetValue<bool>(nameof(IsSelected)); }
            set { SetValueNoTrackUndo(value, nameof(IsSelected)); }
        }
        public bool IsVisualDirty{ get; set; }
        public double EditorTop
        {
            get
            {
                // In Physical mode the top edge is the center minus half the height, scaled by the
                // physical pixel size: CenterY 100, Height 50, PhysicalYPixelSize 2 gives (100 -
                // 25) * 2 - 0 = 150. Canvas mode uses CanvasTop, which divides in integers. Any
                // other mode gives 0.
                return Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings.EditorPixelMode switch
                {
                    PixelMode.Physical => (CanvasCenterY - CanvasHeight / 2.0) * PhysicalYPixelSize - BezelTop,
                    PixelMode.Canvas => CanvasTop - BezelTop,
                    _ => 0
                };
            }
        }
        public double EditorLeft
        {
            get
            {
                // Same as EditorTop along X; with 2.0 the half width keeps its fraction, so Width
                // 51 and CenterX 100 at size 1 gives 74.5 here but 75 from CanvasLeft.
                return Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings.EditorPixelMode switch
                {
                    PixelMode.Physical => (CanvasCenterX - CanvasWidth / 2.0) * PhysicalXPixelSize - BezelLeft,
                    PixelMode.Canvas => CanvasLeft - BezelLeft,
                    _ => 0
                };
            }
        }
        public double EditorWidth
        {
            get
            {
                // Physical mode scales the canvas width by PhysicalXPixelSize, while Canvas mode
                // passes it through unchanged.
                return Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings.EditorPixelMode switch
                {
                    PixelMode.Physical => CanvasWidth * PhysicalXPixelSize,
                    PixelMode.Canvas => CanvasWidth,
                    _ => 0
                };
            }                      
        }
        public double EditorHeight
        {
            get
            {
                return Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings.EditorPixelMode switch
                {
                    PixelMode.Physical => CanvasHeight * PhysicalYPixelSize,
                    PixelMode.Canvas => CanvasHeight,
                    _ => 0
                };
            }
        }
        public double EditorWidthFull
        {
            get
            {
                // Bezels are added only in Physical mode; since every bezel getter here returns 0,
                // the result equals EditorWidth.
                return Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings.EditorPixelMode switch
                {
                    PixelMode.Physical => EditorWidth + BezelLeft + BezelRight,
                    PixelMode.Canvas => EditorWidth,
                    _ => 0
                };
            }
        }
        public double EditorHeightFull
        {
            get
            {
                return Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings.EditorPixelMode switch
                {
                    PixelMode.Physical => EditorHeight + BezelTop + BezelBottom,
                    PixelMode.Canvas => EditorHeight,
                    _ => 0
                };
            }
        }
        public double OldWallXPixelSize
        {
            get => GetValue<double>(nameof(OldWallXPixelSize));
            set => SetValue(value, nameof(OldWallXPixelSize));
        }
        public double OldWallYPixelSize
        {
            get => GetValue<double>(nameof(OldWallYPixelSize));
            set => SetValue(value, nameof(OldWallYPixelSize));
        }
        /// <summary>
        /// Editor scale used by EditorBorderThickness to convert between stored and displayed
        /// border widths.
        /// </summary>
        public double WallXPixelSize
        {
            get => GetValue<double>(nameof(WallXPixelSize));
            set => SetValue(value, nameof(WallXPixelSize));
        }
        public double WallYPixelSize
        {
            get => GetValue<double>(nameof(WallYPixelSize));
            set => SetValue(value, nameof(WallYPixelSize));
        }
        public double AspectRatio
        {
            get => GetValue<double>(nameof(AspectRatio));
            set => SetValue(value, nameof(AspectRatio));
        }
        public double CanvasAspectRatio
        {
            get => GetValue<double>(nameof(CanvasAspectRatio));
            set => SetValue(value, nameof(CanvasAspectRatio));
        }
        public void CaptureAspectRatio()
        {
            // The height-to-width ratio is taken in editor units and in canvas units, with a zero
            // width giving 0 instead of a division by zero. Width 200 and Height 100 in Canvas
            // mode give 0.5 for both.
            AspectRatio = EditorWidth == 0 ? 0 : (double)EditorHeight / EditorWidth;
            CanvasAspectRatio = CanvasWidth == 0 ? 0 : (double)CanvasHeight / CanvasWidth;
        }

        /// <summary>
        /// This is a reference comparison, so it is true only when the message names the very
        /// Canvas instance this marker sits on, not an equal one.
        /// </summary>
        public bool ShouldUpdateWallPixelSize(WallPixelSizeChangingMessage obj)
        {
            return ReferenceEquals(obj.Canvas, Canvas);
        }
        #endregion

        #region Bezels Coversion
        /// <summary>
        /// Markers have no bezels: each bezel getter returns 0 and each setter discards the value,
        /// so bezel terms drop out of the editor math.
        /// </summary>
        public int BezelLeft
        {
            get => 0;
            set { }
        }
        public int BezelTop
        {
            get => 0;
            set { }
        }
        public int BezelRight
        {
            get => 0;
            set { }
        }
        public int BezelBottom
        {
            get => 0;
            set { }
        }
        /// <summary>
        /// Fixed at 0; the editor conversions above use PhysicalXPixelSize and PhysicalYPixelSize
        /// instead.
        /// </summary>
        public double XPixelSize => 0;
        public double YPixelSize => 0;
        public double CalculatedXPixelSize => 0;
        public double CalculatedYPixelSize => 0;
        #endregion
        #region Physical Conversion
        public int PhysicalPixelWidth
        {
            get => GetValue<int>(nameof(PhysicalPixelWidth));
            set => SetValue(value, nameof(PhysicalPixelWidth));
        }
        public int PhysicalPixelHeight
        {
            get => GetValue<int>(nameof(PhysicalPixelHeight));
            set => SetValue(value, nameof(PhysicalPixelHeight));
        }
        public double PhysicalXPixelSize
        {
            get => GetValue<double>(nameof(PhysicalXPixelSize));
            set => SetValue(value, nameof(PhysicalXPixelSize));
        }
        public double PhysicalYPixelSize
        {
            get => GetValue<double>(nameof(PhysicalYPixelSize));
            set => SetValue(value, nameof(PhysicalYPixelSize));
        }
        public int PhysicalBezelTop
        {
            get => 0;
            set { }
        }
        public int PhysicalBezelBottom
        {
            get => 0;
            set { }
        }
        public int PhysicalBezelLeft
        {
            get => 0;
            set { }
        }
        public int PhysicalBezelRight
        {
            get => 0;
            set { }
        }
        #endregion

        #region Canvas Conversion
        /// <summary>
        /// X and Y hold the marker's center, not its corner; these aliases expose them under the
        /// canvas-conversion names.
        /// </summary>
        public int CanvasCenterX
        {
            get => X;
            set => X = value;
        }
        public int CanvasCenterY
        {
            get => Y;
            set => Y = value;
        }
        /// <summary>
        /// Integer division truncates, so X 10 and Width 5 give left 8, and CanvasRight gives 8 + 5
        /// = 13, making the box run from 8 to 13 around a center of 10.
        /// </summary>
        public int CanvasLeft => CanvasCenterX - CanvasWidth / 2;
        public int CanvasTop => CanvasCenterY - CanvasHeight / 2;
        public int CanvasWidth
        {
            get => Width;
            set => Width = value;
        }
        public int CanvasHeight
        {
            get => Height;
            set => Height = value;
        }
        public int CanvasRotation
        {
            get => Rotation;
            set => Rotation = value;
        }
        public int CanvasRight => CanvasLeft + CanvasWidth;
        public int CanvasBottom => CanvasTop + CanvasHeight;
        public int CanvasBezelLeft => 0;
        public int CanvasBezelTop => 0;
        public int CanvasBezelRight => 0;
        public int CanvasBezelBottom => 0;
        #endregion
        public PortablePoint InitialDropPoint { get; set; }

        public virtual int Zorder
        {
            get => GetValue<int>(nameof(Zorder));
            set => SetValue(value, nameof(Zorder));
        }
        public bool HasPositionError
        {
            get => GetValue<bool>(nameof(HasPositionError));
            set => SetValue(value, nameof(HasPositionError));
        }
        /// <summary>
        /// Markers always snap to bezels and never take part in parent/child grouping, so both
        /// IsChild and IsParent are fixed false.
        /// </summary>
        public bool ShouldSnapToBezel => true;
        public IPlaceableItem Parent { get; set; }
        public bool IsChild => false;
        public bool IsParent => false;
        public List<IPlaceableItem> Children { get; set; } = new List<IPlaceableItem>();

        /// <summary>
        /// The getter joins Name and Number. The setter reads only the first run of digits and
        /// never changes Name: "Marker12" sets Number to 12, "Rect5x7" sets it to 5, and a value
        /// with no digits changes nothing. A digit run too large for int makes int.Parse throw.
        /// </summary>
        public override string FullName
        {
            get
            {
                return $"{Name}{Number}";
            }
            set
            {
                Match match = Regex.Match(value, @"(?<NUMBER>\d+)");
                if (match.Success)
                {
                    Number = int.Parse(match.Groups["NUMBER"].Value);
                }
            }
        }

        /// <summary>
        /// Number keeps its value when properties are reset. IsAliasShown, at 5, is the only
        /// property here with a lower serialization order than Number.
        /// </summary>
        [DoNotResetProperty]
        [SerializationOrder(10)]
        public int Number
        {
            get { return GetValue<int>(nameof(Number)); }
            // FullName is derived from Number, so its change is raised only when the setter
            // reports that Number changed.
            set { if (SetValueNoTrackUndo(value, nameof(Number))) { RaisePropertyChanged(nameof(FullName)); } }
        }

        [SerializationOrder(15)]
        public string MarkerType
        {
            get { return GetValue<string>(nameof(MarkerType)); }
            set { SetValue(value, nameof(MarkerType)); }
        }

        [SerializationOrder(20)]
        [PropertyTypeConverter(typeof(ReferencedCanvasTypeConverter))]
        public Canvas Canvas
        {
            get { return GetValue<Canvas>(nameof(Canvas)); }
            set { SetValue(value, nameof(Canvas)); }
        }

        [SerializationOrder(100)]
        public int X
        {
            get { return GetValue<int>(nameof(X)); }
            set { SetValue(value, nameof(X)); }
        }

        [SerializationOrder(110)]
        public int Y
        {
            get { return GetValue<int>(nameof(Y)); }
            set { SetValue(value, nameof(Y)); }
        }

        [SerializationOrder(120)]
        public int Width
        {
            get { return GetValue<int>(nameof(Width)); }
            set { SetValue(value, nameof(Width)); }
        }

        [SerializationOrder(130)]
        public int Height
        {
            get { return GetValue<int>(nameof(Height)); }
            set { SetValue(value, nameof(Height)); }
        }

        [SerializationOrder(140)]
        public int Rotation
        {
            get { return GetValue<int>(nameof(Rotation)); }
            set { SetValue(value, nameof(Rotation)); }
        }

        [SerializationOrder(5)]
        public bool IsAliasShown
        {
            get { return GetValue<bool>(nameof(IsAliasShown)); }
            set { SetValue(value, nameof(IsAliasShown)); }
        }

        /// <summary>
        /// Turning fill on restores FillColor from FillColorTemp, and turning it off sets FillColor
        /// to null. That null makes FillColor's setter assign HasFill = false again, and the nested
        /// call ends there when SetValue reports no change.
        /// </summary>
        public bool HasFill
        {
            get { return GetValue<bool>(nameof(HasFill)); }
            set { if (SetValue(value, nameof(HasFill))) { FillColor = value ? FillColorTemp : null; } }
        }

        public PortableColor FillColorTemp
        {
            get { return GetValue<PortableColor>(nameof(FillColorTemp)); }
            // FillColorTemp remembers the last non-null fill; setting it pushes the color into
            // FillColor, whose setter writes the same value back here.
            set { if (SetValue(value, nameof(FillColorTemp))) { FillColor = value; } }
        }

        [SerializationOrder(200)]
        [PropertyTypeConverter(typeof(PortableColorARGBStringTypeConverter))]
        public PortableColor FillColor
        {
            get { return GetValue<PortableColor>(nameof(FillColor)); }
            // The value is stored first, then the other properties are synced. Null clears
            // HasFill, and a non-null color is remembered in FillColorTemp, but a non-null color
            // does not by itself set HasFill back to true.
            set { SetValue(value, nameof(FillColor)); if (value == null) { HasFill = false; } else { FillColorTemp = value; } }
        }

        [SerializationOrder(300)]
        [PropertyTypeConverter(typeof(PortableColorARGBStringTypeConverter))]
        public PortableColor BorderColor
        {
            get { return GetValue<PortableColor>(nameof(BorderColor)); }
            set { SetValue(value, nameof(BorderColor)); }
        }

        [SerializationOrder(310)]
        public int BorderThickness
        {
            get { return GetValue<int>(nameof(BorderThickness)); }
            // The change for EditorBorderThickness is raised on every assignment, whether or not
            // the stored value changed.
            set { SetValue(value, nameof(BorderThickness)); RaisePropertyChanged(nameof(EditorBorderThickness));}
        }
        public int EditorBorderThickness
        {
            get
            {
                // Physical mode scales by WallXPixelSize and rounds half to even: thickness 3 at
                // 1.5 gives 4.5, which rounds to 4, and 5 at 1.5 gives 7.5, which rounds to 8.
                // Canvas mode returns the stored thickness.
                return Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings.EditorPixelMode switch
                {
                    PixelMode.Physical => (int)Math.Round(BorderThickness * WallXPixelSize, MidpointRounding.ToEven),
                    PixelMode.Canvas => BorderThickness,
                    _ => 0
                };
            }
            set
            {
                // This inverts the getter's scaling, so an editor value of 4 at scale 1.5 stores
                // round(2.67) = 3, which reads back as 4.5 rounded to 4. The round trip can differ
                // by a pixel.
                BorderThickness = Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings.EditorPixelMode switch
                {
                    PixelMode.Physical => (int)Math.Round(value / WallXPixelSize, MidpointRounding.ToEven),
                    PixelMode.Canvas => value,
                    _ => 0
                };
            }
        }

        [SerializationOrder(400)]
        public string Text
        {
            get { return GetValue<string>(nameof(Text)); }
            set { SetValue(value, nameof(Text)); }
        }

        [SerializationOrder(410)]
        public int TextFontSize
        {
            get { return GetValue<int>(nameof(TextFontSize)); }
            set { SetValue(value, nameof(TextFontSize)); }
        }

        [SerializationOrder(420)]
        [PropertyTypeConverter(typeof(PortableColorARGBStringTypeConverter))]
        public PortableColor TextColor
        {
            get { return GetValue<PortableColor>(nameof(TextColor)); }
            set { SetValue(value, nameof(TextColor)); }
        }

        [SerializationOrder(500)]
        public HorizontalAlignment HorizontalAlignment
        {
            get { return GetValue<HorizontalAlignment>(nameof(HorizontalAlignment)); }
            set { SetValue(value, nameof(HorizontalAlignment)); }
        }

        [SerializationOrder(510)]
        public VerticalAlignment VerticalAlignment
        {
            get { return GetValue<VerticalAlignment>(nameof(VerticalAlignment)); }
            set { SetValue(value, nameof(VerticalAlignment)); }
        }

        /// <summary>
        /// Is this object locked in the editor?
        /// </summary>
        public bool IsLocked
        {
            // This editor-only flag is written with SetValueNoTrackUndo, like IsSelected, Number
            // and IsVisible.
            get { return GetValue<bool>(nameof(IsLocked)); }
            set { SetValueNoTrackUndo(value, nameof(IsLocked)); }
        }

        /// <summary>
        /// Is the object visible in the editor or is it hidden?
        /// </summary>
        public bool IsVisible
        {
            get { return GetValue<bool>(nameof(IsVisible)); }
            set { SetValueNoTrackUndo(value, nameof(IsVisible)); }
        }
    }
}
