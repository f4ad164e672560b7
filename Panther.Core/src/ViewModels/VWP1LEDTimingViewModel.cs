/*
 * Rebuilds the stored resolution when timing is applied: the current pixels, lines, frequency,
 * scan type, rotation choice and negated 2K flag feed a timing formula, whose modeline result is
 * written back into Resolution.
 */
using Panther.Core.Model;
using Panther.Core.Resources;
using Panther.Core.TimingFormulas;

namespace Panther.Core.ViewModels
{
	public class VWP1LEDTimingViewModel : LEDTimingViewModel
	{
		/////////////////////////////////////////////////////////////////////////
		// Constructors and Finalizer
		public VWP1LEDTimingViewModel(Resolution r)
			: base(r, LocalStrings.VWP_ConfigurationRoot)
		{
			// Replaces the base class's editable set, leaving only Name marked editable.
			EditableProperties = EditableProperty.Name;
		}

		/////////////////////////////////////////////////////////////////////////
		// Base class overrides
		protected override void OnApplyTiming()
		{
			VWP1LEDOutputTimingFormula f =
				new VWP1LEDOutputTimingFormula(
					HorizontalPixels, VerticalLines, VerticalFrequency,
					ScanType, SupportOutputRotation == SupportOutputRotationOptions.Yes,
					LocalStrings.Vendor_ManufacturerName,
					!Target2KOutput);
			Resolution r = f.ToModeline();
			Resolution.Update(r, 0);
		}
	}
}
