using Panther.Core.Devices;
using Panther.Core.Extensions;
using System.Xml.Linq;

namespace Panther.Core.Model
{
    /// <summary>
    /// A HDInputConnector extended with "SetMode" to allow control of the HDBaseT extender.
    /// </summary>
    public class HDBaseTInputConnector : HDCPVideoInputConnector
    {
        /// <summary>
        /// The HDBaseT input starts in automatic reach mode.
        /// </summary>
        public HDBaseTInputConnector() : base()
        {
            SetValue(ReachMode.Auto, nameof(ReachMode));
            BestWindowQuality = 4096;
        }

        /// <summary>
        /// The setting of the HDBaseT extender.
        /// 
        /// Really a "Mode" as it sets the HDBaseT Extender FiberMode, Audio, Ethernet, RS232 and PoC.
        /// </summary>
        [Remap("HDBaseT.SetMode")]
        public ReachMode ReachMode
        {
            get { return (ReachMode)GetValue(nameof(ReachMode)); }
            set { SetValue(value, nameof(ReachMode)); }
        }

        public override void OnDeserialise(XElement node, ISerializeManager manager, params object[] parameters)
        {
            base.OnDeserialise(node, manager, parameters);

            // Old files nest the mode as an HDBaseT element with a SetMode attribute; it is
            // renamed and then read again through the normal path.
            var element = node.Element("HDBaseT");
            // import file maintained backwards compatibility
            if (element != null)
            {
                // handle nested HDBaseT object (HDBaseT.SetMode)
                var attribute = element.Attribute("SetMode");
                if (attribute != null)
                    attribute.Rename(nameof(ReachMode));

                base.OnDeserialise(element, manager, parameters);
            }
        }
        public override void OnSerialise(XElement node, ISerializeManager manager)
        {
            base.OnSerialise(node, manager);

            // Only the device controller expects the dotted name, so saved files keep the plain
            // property name.
            if (manager is DeviceController)
            {
                var attribute = node.Attribute(nameof(ReachMode));
                if (attribute == null)
                    return;

                attribute.Rename("HDBaseT.SetMode");
            }
        }
    }
}
