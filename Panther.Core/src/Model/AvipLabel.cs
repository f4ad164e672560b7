/*
 * Holds the on-screen label settings attached to a Media4KInputConnector, storing each one through
 * the inherited GetValue/SetValue keyed by property name. The constructor seeds the defaults:
 * label off, friendly-name format, position 0, offsets of 1, text size 32, empty text, default
 * inverse and a border width of 0. FullName is derived from the owning connector. Serialisation
 * flattens the label's attributes onto the parent XML element with a "Label." prefix instead of
 * writing a child element.
 */
using System.Xml.Linq;
using Panther.Core.Devices;
using Panther.Core.Devices.CustomTypeConverters;
using Panther.Core.Extensions;

namespace Panther.Core.Model
{
    public class AvipLabel : DeviceModel, IXmlableOverride
    {
        public Media4KInputConnector Connector { get; set; }

        public AvipLabel()
        {
            SetValue(LabelEnabled.Off, nameof(LabelEnabled), Operation.DefaultValue, true, true);
            SetValue(AvipLabelFormat.FriendlyName, nameof(LabelFormat), Operation.DefaultValue, true, true);
            SetValue(0, nameof(LabelPosition), Operation.DefaultValue, true, true);
            SetValue(1, nameof(LabelXOffset), Operation.DefaultValue, true, true);
            SetValue(1, nameof(LabelYOffset), Operation.DefaultValue, true, true);
            SetValue(32, nameof(LabelTextSize), Operation.DefaultValue, true, true);
            SetValue("", nameof(LabelText), Operation.DefaultValue, true, true);
            SetValue(default(LabelColoursInvert), nameof(LabelInverse), Operation.DefaultValue, true, true);
            SetValue(default(int), nameof(LabelBorderWidth), Operation.DefaultValue, true, true);
        }

        public override string FullName
        {
            // The name is rebuilt from the connector on every read, so Connector must be set
            // before FullName is used, and the empty setter discards assigned names. For example,
            // a connector named X gives X.Label.
            get => Connector.FullName + ".Label";
            set { }
        }

        public LabelEnabled LabelEnabled
        {
            get => (LabelEnabled)GetValue(nameof(LabelEnabled));
            set => SetValue(value, nameof(LabelEnabled));
        }

        [PropertyTypeConverter(typeof(LabelFormatEnumToIntTypeConverter))]
        public AvipLabelFormat LabelFormat
        {
            get => (AvipLabelFormat)GetValue(nameof(LabelFormat));
            set => SetValue(value, nameof(LabelFormat));
        }

        /// <summary>
        /// This list is virtual and built as a new array on each read, so changing the returned
        /// array does not touch the model, and subclasses may offer a different set. The
        /// FriendlyName default is included.
        /// </summary>
        public virtual AvipLabelFormat[] SupportedLabelFormats =>
            new[]
            {
                AvipLabelFormat.FriendlyName,
                AvipLabelFormat.CustomText,
                AvipLabelFormat.FileTitle,
                AvipLabelFormat.FileName
            };

        public virtual int LabelPosition
        {
            get => (int)GetValue(nameof(LabelPosition));
            set => SetValue(value, nameof(LabelPosition));
        }

        public virtual int LabelXOffset
        {
            get => (int)GetValue(nameof(LabelXOffset));
            set => SetValue(value, nameof(LabelXOffset));
        }
        public virtual int LabelYOffset
        {
            get => (int)GetValue(nameof(LabelYOffset));
            set => SetValue(value, nameof(LabelYOffset));
        }

        public virtual int LabelTextSize
        {
            get => (int)GetValue(nameof(LabelTextSize));
            set => SetValue(value, nameof(LabelTextSize));
        }

        public string LabelText
        {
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
            // Every assigned width goes through the MakeEven extension before it is stored, so the
            // stored value can differ from the one assigned.
            set => SetValue(value.MakeEven(), nameof(LabelBorderWidth));
        }

        [PropertyTypeConverter(typeof(PortableColorRGBStringTypeConverter))]
        public PortableColor LabelBorderRGB
        {
            get => (PortableColor)GetValue(nameof(LabelBorderRGB));
            set => SetValue(value, nameof(LabelBorderRGB));
        }

        public override void OnSerialise(XElement node, ISerializeManager manager)
        {
            // Base serialisation writes into a temporary Label element. Only that element's
            // attributes are copied out below, so any child elements it produced are dropped.
            var subNode = new XElement("Label");
            base.OnSerialise(subNode, manager);

            foreach (var attrib in subNode.Attributes())
            {
                // Each attribute is renamed with a "Label." prefix, so LabelText becomes
                // Label.LabelText on the parent node and stays distinct from the node's own
                // attributes.
                node.Add(new XAttribute($"Label.{attrib.Name.ToString()}", attrib.Value));
            }
        }
    }
}
