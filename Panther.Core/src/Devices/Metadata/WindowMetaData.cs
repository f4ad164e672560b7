/*
 * Sets window access rules in one constructor that runs after the base metadata constructor.
 * Canvas gets XmlIgnore plus DeviceWriteOnly. Every other listed entry gets plain Ignore, covering
 * selection, visibility, editor and canvas geometry, bezels, physical size and label settings.
 */
using Panther.Core.Model;

namespace Panther.Core.Devices.Metadata
{
	public class WindowMetaData : DeviceModelMetaData
	{
		public WindowMetaData() : base()
		{
			// This is the same chained pair as the layout table's Canvas entry, so windows and
			// layouts treat their canvas link alike.
			this["Canvas"].Access.XmlIgnore().DeviceWriteOnly();

			this["Number"].Access.Ignore();
			this["Region"].Access.Ignore();
			// Video output connectors mark HasPositionError DeviceIgnore, while windows use the
			// broader Ignore.
			this["HasPositionError"].Access.Ignore();
			this["WDP"].Access.Ignore();
			this["SelectedWindowInfoIndex"].Access.Ignore();
			this["WindowInfos"].Access.Ignore();
			this["VerticalQuality"].Access.Ignore();
			this["HorzontalQuality"].Access.Ignore();
			this["IsAvailable"].Access.Ignore();
			this["SpinEnabled"].Access.Ignore();
			this["Visible"].Access.Ignore();
			this["Selected"].Access.Ignore();
			this["FollowedByOutputs"].Access.Ignore();
            this["IsAudioFollowed"].Access.Ignore();
			this["EditorTop"].Access.Ignore();
			this["EditorLeft"].Access.Ignore();
			this["EditorWidth"].Access.Ignore();
			this["EditorHeight"].Access.Ignore();
			this["EditorWidthWithBezels"].Access.Ignore();
			this["EditorHeightWithBezels"].Access.Ignore();
			this["WallXPixelSize"].Access.Ignore();
			this["WallYPixelSize"].Access.Ignore();
			this["AspectRatio"].Access.Ignore();
			this["BezelLeft"].Access.Ignore();
			this["BezelTop"].Access.Ignore();
			this["BezelRight"].Access.Ignore();
			this["BezelBottom"].Access.Ignore();
			this["SnapDistance"].Access.Ignore();
			this["BezelOption"].Access.Ignore();
			this["XPixelSize"].Access.Ignore();
			this["YPixelSize"].Access.Ignore();
			this["PhysicalRotation"].Access.Ignore();
			this["PhysicalPixelWidth"].Access.Ignore();
			this["PhysicalPixelHeight"].Access.Ignore();
			this["PhysicalBezelTop"].Access.Ignore();
			this["PhysicalBezelBottom"].Access.Ignore();
			this["PhysicalBezelLeft"].Access.Ignore();
			this["PhysicalBezelRight"].Access.Ignore();
			// Every label setting from LabelEnabled through LabelBorderRGB is ignored, as are the
			// canvas geometry entries after them.
			this["LabelEnabled"].Access.Ignore();
			this["LabelFormat"].Access.Ignore();
			this["SupportedLabelFormats"].Access.Ignore();
			this["LabelPosition"].Access.Ignore();
			this["LabelXOffset"].Access.Ignore();
			this["LabelYOffset"].Access.Ignore();
			this["LabelTextSize"].Access.Ignore();
			this["LabelText"].Access.Ignore();
			this["LabelInverse"].Access.Ignore();
			this["LabelBorderWidth"].Access.Ignore();
			this["LabelBorderRGB"].Access.Ignore();
			this["CanvasCenterX"].Access.Ignore();
			this["CanvasCenterY"].Access.Ignore();
			this["CanvasWidth"].Access.Ignore();
			this["CanvasHeight"].Access.Ignore();
			this["CanvasRotation"].Access.Ignore();
			this["CanvasXPixelsPerMicron"].Access.Ignore();
			this["CanvasYPixelsPerMicron"].Access.Ignore();
			// InitialDropPoint is ignored on video output connectors too.
			this["InitialDropPoint"].Access.Ignore();
		}
	}
}
