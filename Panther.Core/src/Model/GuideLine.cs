using Panther.Core.Devices;
using Panther.Core.Devices.CustomTypeConverters;
using Panther.Core.ViewModels;
using System.Xml.Serialization;

//PubApi InheritedPubApiFrom=Panther.Core.IDevice
namespace Panther.Core.Model
{
    public abstract class GuideLine : DeviceModel
    {
        static public readonly string NameFormat = "GuideLine{0}";

        public GuideLine()
        {
            // Events stay off while defaults are set, so building a line sends no change notices.
            RaiseEvents = false;
            this.SetValue(Canvas.NoCanvas, "Canvas");
            this.SetValue(0, "Value");
            this.SetValue(0, "LineLength");
            this.SetValue(false, "IsLocked");
            RaiseEvents = true;
        }

        /// <summary>
        /// Call after building: sets the number, which fixes FullName, and records the subclass
        /// type.
        /// </summary>
        public void Create(DeviceConfiguration configuration, int number)
        {
            Configuration = configuration;
            Number = number;
            GuideLineType = GetGuideLineType();
        }

        /// <summary>
        /// Used to respond to the WallPixelSizeChangedMessage only when this canvas is concerned..
        /// </summary>
        /// <param name="obj"></param>
        //PubApi Hidden=
        public bool ShouldUpdateWallPixelSize(WallPixelSizeChangingMessage obj)
        {
            // Only messages for this line's own canvas should reach it.
            return obj.Canvas == Canvas;
        }

        //PubApi Hidden=
        public bool ShouldUpdateWallPixelSize(WallPixelSizeChangedMessage obj)
        {
            return obj.Canvas == Canvas;
        }

        //PubApi Hidden=
        public abstract string DisplayType { get; }

        protected abstract string GetGuideLineType();

        //PubApi Hidden==
        public virtual LineOrientation LineOrientation
        {
            get { return LineOrientation.Horizontal; }
        }

        //PubApi
        public override string FullName
        {
            get
            {
                return string.Format(NameFormat, Number);
            }
            set
            {
                // Takes the first run of digits, so "GuideLine12" sets 12; a name with no digits
                // leaves Number as it is.
                var match = System.Text.RegularExpressions.Regex.Match(value, @"(?<NUMBER>\d+)");
                if (match.Success)
                {
                    Number = int.Parse(match.Groups["NUMBER"].Value);
                }
            }
        }

        //PubApi Hidden==
        [SerializationOrder(15)]
        public string GuideLineType
        {
            get { return (string)GetValue("GuideLineType"); }
            set { SetValueNoTrackUndo(value, "GuideLineType"); }
        }

        /// <summary>
        /// Gets the GuideLine on a particular wall canvas.
        /// </summary>
        //PubApi
        [SerializationOrder(20)]
        [PropertyTypeConverter(typeof(ReferencedCanvasTypeConverter))]
        public Canvas Canvas
        {
            get { return (Canvas)GetValue("Canvas"); }
            set { SetValueNoTrackUndo(value, "Canvas"); }
        }

        /// <summary>
        /// Gets or sets the number (regardless of canvas) of this marker.
        /// </summary>
        //PubApi
        [DoNotResetProperty]
        [SerializationOrder(10)]
        public int Number
        {
            get { return (int)GetValue("Number"); }
            set
            {
                // FullName comes from Number, so it is raised only when the number actually
                // changed.
                if (SetValueNoTrackUndo(value, "Number"))
                    RaisePropertyChanged("FullName");
            }
        }

        /// <summary>
        /// Gets or sets the Value of this guideline.
        /// </summary>
        /// <value>The value.</value>
        //PubApi
        [SerializationOrder(100)]
        public int Value
        {
            get { return (int)GetValue("Value"); }
            set { SetValueNoTrackUndo(value, "Value"); }
        }

        /// <summary>
        /// Gets or sets the length of the line.
        /// </summary>
        /// <value>The length of the line.</value>
        //PubApi
        [SerializationOrder(110)]
        public int LineLength
        {
            get { return (int)GetValue("LineLength"); }
            set { SetValueNoTrackUndo(value, "LineLength"); }
        }

        /// <summary>
        /// Prevents the GuideLine from being moved.
        /// </summary>
        public bool IsLocked
        {
            get { return (bool)GetValue("IsLocked"); }
            set { SetValueNoTrackUndo(value, "IsLocked"); }
        }
    }
}
