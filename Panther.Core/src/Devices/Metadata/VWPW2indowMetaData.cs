/*
 * Sets access rules on window metadata entries after the base build. Most named entries become
 * read-write, and Canvas gets only a device write. WDPQ and Input get read-write plus a device
 * write that IfFreeWindow allows only for a window that is not fixed.
 */
using Panther.Core.Configurations;
using Panther.Core.Model;

namespace Panther.Core.Devices.Metadata
{
	public class VWPW2indowMetaData : DeviceModelMetaData
	{
		#region Methods

		//-------------------------------------------------------------------------------------------------
		public override void OnBuild()
		{
			// The base build runs first, so the access settings below are applied on top of
			// whatever it sets up.
			base.OnBuild();

			// The device write for WDPQ, like the one for Input below, goes through IfFreeWindow,
			// so it applies only when the target is a non-fixed Window.
			this["WDPQ"].Access.ReadWrite().DeviceConditionalWrite(IfFreeWindow);
			// Canvas gets a device write alone, without the ReadWrite call the other entries get.
			this["Canvas"].Access.DeviceWrite();
			this["Input"].Access.ReadWrite().DeviceConditionalWrite(IfFreeWindow);
			this["CanWidth"].Access.ReadWrite();
			this["CanHeight"].Access.ReadWrite();
			this["CanXCentre"].Access.ReadWrite();
			this["CanYCentre"].Access.ReadWrite();
			this["Zorder"].Access.ReadWrite();
			this["RotateDeg"].Access.ReadWrite();
			this["FTB"].Access.ReadWrite();
			this["BdrRGB"].Access.ReadWrite();
			this["BdrPixWidth"].Access.ReadWrite();
			this["HFlip"].Access.ReadWrite();
			this["VFlip"].Access.ReadWrite();
			this["SCFTB"].Access.ReadWrite();
			this["SCHShrink"].Access.ReadWrite();
			this["SCVShrink"].Access.ReadWrite();
			this["SCSpin"].Access.ReadWrite();
			this["PhysicalCenterX"].Access.ReadWrite();
			this["PhysicalCenterY"].Access.ReadWrite();
			this["PhysicalWidth"].Access.ReadWrite();
			this["PhysicalHeight"].Access.ReadWrite();
			this["AccountForBezel"].Access.ReadWrite();
			this["KeyingEnabled"].Access.ReadWrite();
			this["KeyingYMax"].Access.ReadWrite();
			this["KeyingYMin"].Access.ReadWrite();
			this["KeyingYSoft"].Access.ReadWrite();
		}

		//-------------------------------------------------------------------------------------------------
		protected bool IfFreeWindow(object obj, object pValue)
		{
			// A null object or a non-Window yields false. pValue is never read, so only IsFixed
			// decides: a Window with IsFixed true returns false.
			var window = obj as Window;
			return window != null && (window.IsFixed == false);
		}

		#endregion
	}
}
