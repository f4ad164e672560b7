/*
 * Gives the VWP front panel and its buttons their access rules. Each OnBuild runs the base setup,
 * ignores Alias and FullName, and adjusts the remaining named entries.
 */
namespace Panther.Core.Devices.Metadata
{
    public class VWPFrontPanelMetaData : DeviceModelMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();

            this["Alias"].Access.Ignore();
            this["FullName"].Access.Ignore();
            this["Lock"].Access.ReadWrite();
            this["Brightness"].Access.ReadWrite();
        }
    }

    public class VWPFrontPanelButtonMetaData : DeviceModelMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();
            this["Alias"].Access.Ignore();
            this["FullName"].Access.Ignore();
            // Number gets XML access only, as on connectors.
            this["Number"].Access.XmlReadWrite();
            this["Preset"].Access.ReadWrite();
            this["Input"].Access.ReadWrite();
            this["Window"].Access.ReadWrite();
        }
    }
}
