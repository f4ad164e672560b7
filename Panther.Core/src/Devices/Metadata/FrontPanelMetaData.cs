/*
 * Sets front panel access rules: Alias and Buttons get Ignore, while FullName gets only XmlIgnore.
 */
using Panther.Core.Model;

namespace Panther.Core.Devices.Metadata
{
	public class FrontPanelMetaData : DeviceModelMetaData
	{
		public FrontPanelMetaData() : base()
		{
			this["Alias"].Access.Ignore();

            this["FullName"].Access.XmlIgnore();
		
			this["Buttons"].Access.Ignore();
		}
	}
}
