using Panther.Core.Devices;
using Panther.Core.Extensions;
using System;
using System.Xml.Linq;

namespace Panther.Core.Model
{
    public class HDBaseTOutputConnector : HDCPVideoOutputConnector
    {
        public HDBaseTOutputConnector()
        {
            // New connectors default to automatic reach so that a value exists before any XML is
            // read.
            SetValue(ReachMode.Auto, nameof(ReachMode));
        }

        // Remap needed because the point has a period in it and can't be parsed using properties
        [Remap("HDBaseT.SetMode")]
        public ReachMode ReachMode { get { return (ReachMode)GetValue(); } set { SetValue(value); } }

        /// <summary>
        /// The file may hold the mode as a nested HDBaseT element with a SetMode attribute. It is
        /// renamed to ReachMode and that element is read a second time, so the nested value
        /// overrides anything read from the outer node.
        /// </summary>
        public override void OnDeserialise(XElement node, ISerializeManager manager, params object[] parameters)
        {
            base.OnDeserialise(node, manager, parameters);

            // Check for and handle composite nodes that should be in ReachMode
            var iris = node.Element("HDBaseT");
            if (iris != null)
            {
                var setmode = iris.Attribute("SetMode");
                if (setmode != null) { setmode.Rename(nameof(ReachMode)); }
                base.OnDeserialise(iris, manager, parameters);
            }
        }

        /// <summary>
        /// Only for the device controller is the attribute renamed back to the dotted device point.
        /// Other serialisers keep the plain property name, and nothing is done if the attribute is
        /// absent.
        /// </summary>
        public override void OnSerialise(XElement node, ISerializeManager manager)
        {
            base.OnSerialise(node, manager);

            // Check for and handle composite nodes that match undotted nodes
            if (manager is DeviceController)
            {
                var rename = node.Attribute(nameof(ReachMode));
                if (rename == null) { return; }
                rename.Rename("HDBaseT.SetMode");
            }
        }
    }
}
