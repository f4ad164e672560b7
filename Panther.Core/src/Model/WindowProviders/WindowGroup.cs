/*
 * Tracks a window group's capacity against the windows used by its qualities. For example, Maximum
 * 256 with 260 used gives Remaining -4 and HasErrors true.
 */
namespace Panther.Core.Model.WindowProviders
{
	public class WindowGroup
	{
		public int Number { get; set; }
		public int Maximum { get; set; }

		public int Used => WindowQualities.Sum(wi=>wi.WindowCount);
		public int Remaining => Maximum - Used;

		public bool HasErrors => Remaining < 0;

		public WindowQualityCollection WindowQualities { get; set; } = new WindowQualityCollection();
		public override string ToString()
		{
			return $"{Number} M={Maximum} U={Used} R={Remaining}";
		}
	}
}
