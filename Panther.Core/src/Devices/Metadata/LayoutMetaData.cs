/*
 * Sets layout access rules: Number is ignored, Canvas gets XmlIgnore plus DeviceWriteOnly, and
 * OutputList and Mode get DeviceReadOnly.
 */
using Panther.Core.Model;

namespace Panther.Core.Devices.Metadata
{
	public class LayoutMetaData : DeviceModelMetaData
	{
		public LayoutMetaData() : base()
		{
			this["Number"].Access.Ignore();

			this["Canvas"].Access.XmlIgnore().DeviceWriteOnly();

			this["OutputList"].Access.DeviceReadOnly();
			this["Mode"].Access.DeviceReadOnly();
		}
	}
}
