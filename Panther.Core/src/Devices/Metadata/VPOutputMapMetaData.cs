/*
 * Sets access for output maps. HasPositionError has only an XML write rule and Layout only a
 * device write rule. The map rectangle, size, centre, rotation, display type and the lock,
 * visibility and preview flags go both ways.
 */
namespace Panther.Core.Devices.Metadata
{
    public class VPOutputMapMetaData : DeviceModelMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();
            this["HasPositionError"].Access.XmlWrite();
            this["Layout"].Access.DeviceWrite();
            this["MapColor"].Access.ReadWrite();
            this["MapX"].Access.ReadWrite();
            this["MapY"].Access.ReadWrite();
            this["MapWidth"].Access.ReadWrite();
            this["MapHeight"].Access.ReadWrite();
            this["Width"].Access.ReadWrite();
            this["Height"].Access.ReadWrite();
            this["CenterX"].Access.ReadWrite();
            this["CenterY"].Access.ReadWrite();
            this["Rotation"].Access.ReadWrite();
            this["DisplayType"].Access.ReadWrite();
            this["IsLocked"].Access.ReadWrite();
            this["IsVisible"].Access.ReadWrite();
            this["IncludeInPreview"].Access.ReadWrite();
        }
    }

    /// <summary>
    /// Adds nothing, so output connectors get exactly the base connector's Number and Status rules.
    /// </summary>
    public class VPOutputConnectorMetaData : VPConnectorMetaData
    {
    }
}
