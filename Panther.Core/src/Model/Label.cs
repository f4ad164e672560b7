/*
 * Abstract base for every label kind. Each setting lives in a keyed value store, read through
 * GetValue and written through SetValue or SetValueNoTrackUndo under the property's own name. The
 * constructor seeds defaults. Create then attaches the label to a configuration, gives it a number
 * and sets LabelType from the subclass id. Clear reverts the listed settings. FillColor and
 * FillColorTemp copy values into each other. The label's name and alias are always derived from
 * Number, as "Label{Number}".
 */
using System;
using Panther.Core.Devices;
using Panther.Core.Devices.CustomTypeConverters;
using System.Text.RegularExpressions;


namespace Panther.Core.Model
{
    public abstract class Label : VideoInputConnector, ILabelInputConnector, IWindowSource
    {
        public const int MaxNameLength = 19;
        public const int MaxTextByteLength = 960;
        protected abstract string GetLabelType();
        public abstract string DisplayType { get; }
        public object DataItem
        {
            get { return this; }
        }
        /// <summary>
        /// Every getter casts the stored object straight to its property type, so each seed must
        /// have that exact boxed type. For example, Width and Height are seeded as 0.0 because
        /// their getters unbox to Double. Number is not seeded here; Create sets it.
        /// </summary>
        public Label()
        {
            SetValue(LabelType.NotSet, "LabelType");
            SetValue(string.Empty, "Name");
            SetValue(string.Empty, "ImagePath");
            SetValue(string.Empty, "Text");
            SetValue(32, "TextFontSize");
            SetValue(new PortableColor { RGB = 0xFFFFFF }, "TextColor");
            SetValue("OpenSans-Regular", "TextFont");
            SetValue(HorizontalAlignment.Left, "HorizontalAlignment");
            SetValue(VerticalAlignment.Top, "VerticalAlignment");
            SetValue(new PortableColor { RGB = 0 }, "FillColor");
            // This reads FillColor through its getter, so the FillColor seed on the line above
            // must come first.
            SetValue(FillColor, "FillColorTemp");
            SetValue(0.0, "Width");
            SetValue(0.0, "Height");
            SetValue(5, "Margin");
            SetValue(0, "BorderThickness");
            SetValue(new PortableColor { RGB = 0 }, "BorderColor");
            SetValue(InputConnector.NoInputConnector, "CropSource");
            SetValue(0, "CropX");
            SetValue(0, "CropY");
            SetValue(0, "CropWidth");
            SetValue(0, "CropHeight");
            SetValue(string.Empty, "DateTimeFormat");
        }
        /// <summary>
        /// GetLabelType returns the subclass id, which Enum.Parse matches case-sensitively against
        /// LabelType member names. TimecodeLabel's "TimeCode" must therefore be spelled exactly
        /// that way in the enum, and an id with no matching member throws ArgumentException.
        /// </summary>
        public void Create(DeviceConfiguration configuration, int number)
        {
            Configuration = configuration;
            Number = number;
            LabelType = (LabelType)Enum.Parse(typeof(LabelType), GetLabelType());
        }
        /// <summary>
        /// A NotSetLabel's id parses to LabelType.NotSet, so it stays undefined even after Create.
        /// </summary>
        public bool IsDefined { get { return LabelType != LabelType.NotSet; } }
        public static readonly string NameFormat = "Label{0}";

        [SerializationOrder(1)]
        [DoNotResetProperty]
        public int Number
        {
            get { return (int)GetValue("Number"); }
            // FullName is derived from Number, so its change is raised only when the store write
            // reports true.
            set { if (SetValueNoTrackUndo(value, "Number")) RaisePropertyChanged("FullName"); }
        }
        public override string FullName
        {
            get { return string.Format(NameFormat, Number); }
            set
            {
                // The format call leaves the pattern unchanged because it has no placeholder. The
                // regex therefore takes the first run of digits anywhere in the value: "Label12"
                // gives 12. A value with no digits changes nothing, and a digit run too large for
                // int makes int.Parse throw OverflowException.
                Match m = Regex.Match(value, string.Format(@"(?<NUMBER>\d+)", NameFormat));
                if (m.Success)
                {
                    Number = int.Parse(m.Groups["NUMBER"].Value);
                    // ActualAlias is also computed from Number, so it is announced on every
                    // successful match.
                    RaisePropertyChanged("ActualAlias");
                }

            }
        }

        /// <summary>
        /// The getter ignores the stored "ActualAlias" value and always formats Number, so Number 7
        /// reads back as "Label7" whatever was set.
        /// </summary>
        public override string ActualAlias
        {
            get { return string.Format(NameFormat, Number); }
            set { SetValueNoTrackUndo(value, "ActualAlias"); }
        }

        /// <summary>
        /// Width and Height are truncated to int, so 1919.7 becomes 1919. The scan type is fixed at
        /// p and the rate at 0.
        /// </summary>
        public override (int Width, int Height, ScanType ScanType, double Fresh) ActualResolution => ((int)Width, (int)Height, ScanType.p, 0);

        [SerializationOrder(120)]
        public LabelType LabelType
        {
            get { return (LabelType)GetValue("LabelType"); }
            set { SetValueNoTrackUndo(value, "LabelType"); }
        }
        public string Name
        {
            get { return (string)GetValue("Name"); }
            set { SetValueNoTrackUndo(value, "Name"); }
        }
        public string ImagePath
        {
            get { return (string)GetValue("ImagePath"); }
            set { SetValueNoTrackUndo(value, "ImagePath"); }
        }
        public string DateTimeFormat
        {
            get { return (string)GetValue("DateTimeFormat"); }
            set { SetValueNoTrackUndo(value, "DateTimeFormat"); }
        }
        [SerializationOrder(400)]
        public string Text
        {
            get { return (string)GetValue("Text"); }
            set { SetValueNoTrackUndo(value, "Text"); }
        }
        [SerializationOrder(410)]
        public int TextFontSize
        {
            get { return (int)GetValue("TextFontSize"); }
            set { SetValueNoTrackUndo(value, "TextFontSize"); }
        }

        [SerializationOrder(420)]
        [PropertyTypeConverter(typeof(PortableColorRGBStringTypeConverter))]
        public PortableColor TextColor
        {
            get { return (PortableColor)GetValue("TextColor"); }
            set { SetValueNoTrackUndo(value, "TextColor"); }
        }

        [SerializationOrder(430)]
        public string TextFont
        {
            get { return (string)GetValue("TextFont"); }
            set { SetValueNoTrackUndo(value, "TextFont"); }
        }
        [SerializationOrder(500)]
        public HorizontalAlignment HorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue("HorizontalAlignment"); }
            set { SetValueNoTrackUndo(value, "HorizontalAlignment"); }
        }

        [SerializationOrder(510)]
        public VerticalAlignment VerticalAlignment
        {
            get { return (VerticalAlignment)GetValue("VerticalAlignment"); }
            set { SetValueNoTrackUndo(value, "VerticalAlignment"); }
        }

        /// <summary>
        /// FillColorTemp forwards to FillColor only when its own write reports true. FillColor then
        /// writes the same value back here, and that second write ends the round trip.
        /// </summary>
        public PortableColor FillColorTemp
        {
            get { return (PortableColor)GetValue("FillColorTemp"); }
            set { if (SetValueNoTrackUndo(value, "FillColorTemp")) FillColor = value; }
        }

        [SerializationOrder(200)]
        [PropertyTypeConverter(typeof(PortableColorRGBStringTypeConverter))]
        public PortableColor FillColor
        {
            get { return (PortableColor)GetValue("FillColor"); }
            set
            {
                SetValueNoTrackUndo(value, "FillColor");
                // A null FillColor is stored but not copied into FillColorTemp, so FillColorTemp
                // keeps its last colour.
                if (value != null) FillColorTemp = value;
            }
        }

        [PropertyTypeConverter(typeof(PortableColorRGBStringTypeConverter))]
        public PortableColor BorderColor
        {
            get { return (PortableColor)GetValue("BorderColor"); }
            set { SetValueNoTrackUndo(value, "BorderColor"); }
        }

        public int BorderThickness
        {
            get { return (int)GetValue("BorderThickness"); }
            set { SetValueNoTrackUndo(value, "BorderThickness"); }
        }

        public Double Width
        {
            get { return (Double)GetValue("Width"); }
            set { SetValueNoTrackUndo(value, "Width"); }
        }
        public Double Height
        {
            get { return (Double)GetValue("Height"); }
            set { SetValueNoTrackUndo(value, "Height"); }
        }
        public int Margin
        {
            get { return (int)GetValue("Margin"); }
            set { SetValueNoTrackUndo(value, "Margin"); }
        }

        [PropertyTypeConverter(typeof(ReferencedInputTypeConverter))]
        public virtual VideoInputConnector CropSource
        {
            get { return (VideoInputConnector)GetValue("CropSource"); }
            // Null is ignored and the previous source is kept. "No source" is represented by
            // InputConnector.NoInputConnector, not by null.
            set { if (value != null) SetValueNoTrackUndo(value, "CropSource"); }
        }
        public int CropX
        {
            get { return (int)GetValue("CropX"); }
            set { SetValueNoTrackUndo(value, "CropX"); }
        }
        public int CropY
        {
            get { return (int)GetValue("CropY"); }
            set { SetValueNoTrackUndo(value, "CropY"); }
        }
        public int CropWidth
        {
            get { return (int)GetValue("CropWidth"); }
            set { SetValueNoTrackUndo(value, "CropWidth"); }
        }
        public int CropHeight
        {
            get { return (int)GetValue("CropHeight"); }
            set { SetValueNoTrackUndo(value, "CropHeight"); }
        }

        /// <summary>
        /// Each named setting reverts without undo tracking. Number, FillColorTemp and ActualAlias
        /// are not named, so this method leaves them as they are.
        /// </summary>
        public void Clear()
        {
            RevertToDefaults("LabelType", false);
            RevertToDefaults("ImagePath", false);
            RevertToDefaults("Name", false);
            RevertToDefaults("Text", false);
            RevertToDefaults("TextFontSize", false);
            RevertToDefaults("TextColor", false);
            RevertToDefaults("TextFont", false);
            RevertToDefaults("HorizontalAlignment", false);
            RevertToDefaults("VerticalAlignment", false);
            RevertToDefaults("FillColor", false);
            RevertToDefaults("Width", false);
            RevertToDefaults("Height", false);
            RevertToDefaults("Margin", false);
            RevertToDefaults("BorderColor", false);
            RevertToDefaults("BorderThickness", false);
            RevertToDefaults("CropSource", false);
            RevertToDefaults("CropX", false);
            RevertToDefaults("CropY", false);
            RevertToDefaults("CropWidth", false);
            RevertToDefaults("CropHeight", false);
            RevertToDefaults("DateTimeFormat", false);
        }
    }
}
