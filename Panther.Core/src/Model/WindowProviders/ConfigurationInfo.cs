/*
 * Holds a device configuration together with the window groups, window qualities and per-canvas
 * window information built for it. It answers whether an input can get a window on a canvas, and
 * at which quality. Both queries go through GetWindowQuality, which looks up the canvas's
 * CanvasInfo and picks the first eligible quality entry.
 */
#region Using Directives

using Panther.Core.Devices;

#endregion Using Directives

namespace Panther.Core.Model.WindowProviders
{
	public class ConfigurationInfo
	{
		#region Public Properties

		public DeviceConfiguration Configuration { get; set; }

		/// <summary>
		/// True when any group is over its maximum or any canvas info reports errors.
		/// </summary>
		public bool HasErrors
		{
			get
			{
				return Groups.Any(g => g.HasErrors) ||
					CanvasInfos.Any(ci => ci.HasErrors);
			}
		}

		/// <summary>
		/// All returns true for an empty list, so a configuration with no groups counts as full.
		/// </summary>
		public bool IsFull { get => Groups.All(g => g.Remaining == 0); }

		public List<WindowQuality> WindowQualities { get; private set; } = new List<WindowQuality>();

		public List<WindowGroup> Groups { get; private set; } = new List<WindowGroup>();

		public List<CanvasInfo> CanvasInfos { get; private set; } = new List<CanvasInfo>();

		#endregion Public Properties

		#region Public Methods

		public void Create(DeviceConfiguration configuration)
		{
			Configuration = configuration;	
		}

		public int RequestWindowQuality(VideoInputConnector input, Canvas canvas, int lowestQuality = 0)
		{
			// Returns the chosen quality's TypeID, or lowestQuality (0 by default) when no window
			// is available.
			return GetWindowQuality(input, canvas)?.WindowQuality.TypeID ?? lowestQuality;
		}

		public bool CanAdd(VideoInputConnector input, Canvas canvas)
		{
			return GetWindowQuality(input, canvas) != null;
		}
		#endregion Public Methods

		#region Private Methods

		private WindowInfo GetWindowQuality(VideoInputConnector input, Canvas canvas)
		{
			// First throws if the canvas has no CanvasInfo here.
			var canvasInfo = CanvasInfos.First(ci => ci.Canvas == canvas);

			if (input.IsSourceLinking)
			{
				// Source-linking inputs take the first entry that has free windows and whose
				// quality supports source linking. DesiredWindowQuality is not considered here.
				return canvasInfo.WindowInfoForEachQuality
					.Where(wi=>wi.AvailableWindows > 0)
					.Where(wi => !input.IsSourceLinking || wi.WindowQuality.SupportsSourceLinking)
					.FirstOrDefault();
			}

			// Other inputs take the first entry that has free windows and a TypeID no greater than
			// the desired quality. The list order decides which entry wins.
			return canvasInfo.WindowInfoForEachQuality
				.Where(wi => wi.AvailableWindows > 0 && wi.WindowQuality.TypeID <= input.DesiredWindowQuality)
				.FirstOrDefault();
		}

		#endregion Private Methods

		#region HelperProperties

		/// <summary>
		/// Lists the TypeIDs of qualities whose group allows at least one window.
		/// </summary>
		public IEnumerable<int> SupportedQualities
			=> WindowQualities
			.Where(wq => wq.Group.Maximum > 0)
			.Select(wq => wq.TypeID);

		#endregion HelperProperties
	}
}
