/*
 * Builds connector access-rule tables as a chain of constructors, each calling base() first, so a
 * subclass starts with every rule its parents set and then adds its own. The base table holds
 * rules shared by connectors. The video subclass adds display, lock and editor geometry entries,
 * and the audio subclass marks Layout DeviceIgnore. The SPDIF subclass adds an AudioEnable rule
 * that is decided per connector when it is evaluated.
 */
using Panther.Core.Model;

namespace Panther.Core.Devices.Metadata
{
	public class ConnectorMetaData : DeviceModelMetaData
	{
		public ConnectorMetaData() : base()
		{
			this["FullNameFormat"].Access.Ignore();
			this["ConnectorType"].Access.Ignore();
			this["AliasMatchFormat"].Access.Ignore();
			this["AliasFormat"].Access.Ignore();
			this["AutoAlias"].Access.Ignore();
			this["Card"].Access.Ignore();

			this["Number"].Access.DeviceIgnore();
			this["Status"].Access.DeviceReadOnly();
		}
	}

	/// <summary>
	/// Adds no rules; it inherits the connector table and is the shared parent of the video and
	/// audio output tables.
	/// </summary>
	public class OutputConnectortMetaData : ConnectorMetaData
    {

    }

	public class VideoOutputConnectorMetaData : OutputConnectortMetaData
    {
		public VideoOutputConnectorMetaData() : base()
        {
			this["HDCP_Active"].Access.DeviceReadOnly();
			this["HDMI"].Access.DeviceReadOnly();
			this["Width"].Access.DeviceReadOnly();
			this["Height"].Access.DeviceReadOnly();

			// XmlIgnore returns a value on which DeviceWriteOnly is called, so Layout carries both
			// rules here, unlike the audio table's single DeviceIgnore.
			this["Layout"].Access.XmlIgnore().DeviceWriteOnly();

			this["GenlockSource"].Access.XmlIgnore();
			this["Genlock"].Access.XmlIgnore().DeviceReadOnly();

			this["FramelockSource"].Access.XmlIgnore();
			this["FramelockEnable"].Access.XmlIgnore();
			this["FramelockStatus"].Access.Ignore();

			this["LockStatus"].Access.DeviceIgnore();
			this["LockSource"].Access.DeviceIgnore();
			this["LockMode"].Access.DeviceIgnore();
			this["CanChangeLockSource"].Access.Ignore();

			this["IsProjector"].Access.Ignore();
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
			this["XPixelSize"].Access.Ignore();
			this["YPixelSize"].Access.Ignore();
			this["PhysicalRotation"].Access.Ignore();
			this["BezelOption"].Access.Ignore();
			this["CanvasCenterX"].Access.Ignore();
			this["CanvasCenterY"].Access.Ignore();
			this["CanvasWidth"].Access.Ignore();
			this["CanvasHeight"].Access.Ignore();
			this["CanvasRotation"].Access.Ignore();
			this["CanvasXPixelsPerMicron"].Access.Ignore();
			this["CanvasYPixelsPerMicron"].Access.Ignore();
			this["Zorder"].Access.Ignore();

			this["HasPositionError"].Access.DeviceIgnore();
			this["InitialDropPoint"].Access.Ignore();
			this["OverlappingSides"].Access.Ignore();
			this["DefaultEquipmentName"].Access.Ignore();
			this["CloneOutput"].Access.Ignore();
			this["CanAudioEnable"].Access.Ignore();
		}
    }

	public class AudioOutputConnectortMetaData : OutputConnectortMetaData
    {
		public AudioOutputConnectortMetaData() : base()
        {
			this["Layout"].Access.DeviceIgnore();
        }
    }

	public class SPDIFOutputConnectortMetaData : AudioOutputConnectortMetaData
    {
		public SPDIFOutputConnectortMetaData() : base()
        {
			// The predicate matches ConditionalProperty's three-argument condition signature, so
			// the outcome depends on the connector's card at the time it is checked.
			this["AudioEnable"].Access.ConditionalIgnore(IgnoreIfOnSPDIF1OutputCard);
        }

		/// <summary>
		/// True only when obj is a Connector on an SPDIF1OutputCard; any other object, or a null
		/// card, gives false because the as-cast and ?. yield null.
		/// </summary>
		bool IgnoreIfOnSPDIF1OutputCard(object obj, System.Reflection.PropertyInfo pInfo, object pValue)
        {
			var connector = obj as Connector;

			return connector?.Card is SPDIF1OutputCard;
        }
    }
}
