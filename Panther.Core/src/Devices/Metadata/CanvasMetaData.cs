/*
 * Sets canvas access rules: Number and CutToBlack get Ignore, while WindowList, LayoutList and
 * StbdCurrent get DeviceRead.
 */
using Panther.Core.Model;

namespace Panther.Core.Devices.Metadata
{
	public class CanvasMetaData : DeviceModelMetaData
	{
		public CanvasMetaData() : base()
		{
			this["Number"].Access.Ignore();

			this["WindowList"].Access.DeviceRead();
			this["LayoutList"].Access.DeviceRead();

			this["StbdCurrent"].Access.DeviceRead();

			this["CutToBlack"].Access.Ignore();
		}
	}
}
