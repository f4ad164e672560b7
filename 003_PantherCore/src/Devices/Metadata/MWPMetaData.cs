using Panther.Core.Model;
using Panther.Core.Model.FrontPanels;

namespace Panther.Core.Devices.Metadata
{
    /// <summary>
    /// Registrations for the family without the meeting control; it has no MeetingControl entry.
    /// </summary>
    public class MWPMetaDataManager : CommonMetaDataManager
    {
        public MWPMetaDataManager()
        {
            //      Registration
            Register<SystemSettings, MWPSystemSettingsMetaData>();
            // Each model type is mapped to the MWP metadata class that applies to it.
            Register<Canvas, MWPCanvasMetaData>();
            Register<Layout, MWPLayoutMetaData>();
            Register<Storyboard, MWPStoryboardMetaData>();
            Register<MWPWindow, MWPWindowMetaData>();
            Register<Region, MWPRegionMetaData>();
            Register<StoryboardRegion, MWPStoryboardRegionMetaData>();
            Register<Connector, MWPConnectorMetaData>();
            Register<InputConnector, MWPInputConnectorMetaData>();
            Register<OutputConnector, MWPOutputConnectorMetaData>();
            Register<AudioInputConnector, MWPAudioInputConnectorMetaData>();
            Register<SPDIFInputConnector, MWPSPDIFInputConnectorMetaData>();
            Register<AudioOutputConnector, MWPAudioOutputConnectortMetaData>();
            Register<SPDIFOutputConnector, MWPSPDIFOutputConnectortMetaData>();
            Register<VideoInputConnector, MWPVideoInputConnectorMetaData>();
            Register<DVIUInputConnector, MWPDVIUInputConnectorMetaData>();
            Register<HDBaseTInputConnector, MWPHDBaseTInputConnectorMetaData>();
            Register<HDMI2KInputConnector, MWPHDMI2KInputConnectorMetaData>();
            Register<HDMI4KInputConnector, MWPHDMI4KInputConnectorMetaData>();
            Register<Media4KInputConnector, MWPMedia4KInputConnectorMetaData>();
            Register<SDIInputConnector, MWPSDIInputConnectorMetaData>();
            Register<VideoOutputConnector, MWPVideoOutputConnectorMetaData>();
            Register<DVIIOutputConnector, MWPDVIIOutputConnectorMetaData>();
            Register<DVIUOutputConnector, MWPDVIUOutputConnectorMetaData>();
            Register<HDBaseTOutputConnector, MWPHDBaseTOutputConnectorMetaData>();
            Register<HDMI2KOutputConnector, MWPHDMI2KOutputConnectorMetaData>();
            Register<HDMI4KOutputConnector, MWPHDMI4KOutputConnectorMetaData>();
            Register<SDIOutputConnector, MWPSDIOutputConnectorMetaData>();
            Register<FrontPanel, MWPFrontPanelMetaData>();
        }
    }

    public class MWPSystemSettingsMetaData : SystemSettingsMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();
            this["OperatingMode"].Access.DeviceRead().XmlReadWrite();
        }
    }

    public class MWPCanvasMetaData : DeviceModelMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();
            this["WindowList"].Access.XmlReadWrite();
            this["LayoutList"].Access.XmlReadWrite();
            // StbdCurrent, the current storyboard, is read from the device and saved to XML but
            // not written to the device.
            this["StbdCurrent"].Access.DeviceRead().XmlReadWrite();
        }
    }

    public class MWPLayoutMetaData : DeviceModelMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();
            // Canvas is read from the device and loaded from XML, but it is not saved back to XML.
            this["Canvas"].Access.DeviceRead().XmlRead();
            this["CanWidth4kUnit"].Access.ReadWrite();
            this["CanHeight4kUnit"].Access.ReadWrite();
            this["CanXCentre"].Access.DeviceRead().XmlReadWrite();
            this["CanYCentre"].Access.DeviceRead().XmlReadWrite();
            this["Mode"].Access.DeviceRead().XmlReadWrite();
            // OutputList is kept only in XML and is never exchanged with the device.
            this["OutputList"].Access.XmlReadWrite();
        }
    }

    public class MWPStoryboardMetaData : DeviceModelMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();

            this["Alias"].Access.Ignore();
            this["Name"].Access.DeviceRead().XmlReadWrite();
            this["Canvas"].Access.DeviceRead().XmlReadWrite();
        }
    }

    public class MWPWindowMetaData : DeviceModelMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();

            this["WDPQ"].Access.DeviceRead().XmlReadWrite();
            // Canvas is read from the device only and is not kept in XML.
            this["Canvas"].Access.DeviceRead();
            this["Input"].Access.DeviceRead().XmlReadWrite();
            this["CanWidth"].Access.DeviceRead().XmlReadWrite();
            this["CanHeight"].Access.DeviceRead().XmlReadWrite();
            this["CanXCentre"].Access.DeviceRead().XmlReadWrite();
            this["CanYCentre"].Access.DeviceRead().XmlReadWrite();
            // Geometry, z-order and border are read from the device and saved to XML, while flips
            // and labels are read and written directly.
            this["Zorder"].Access.DeviceRead().XmlReadWrite();
            this["FTB"].Access.ReadWrite();
            this["BdrRGB"].Access.DeviceRead().XmlReadWrite();
            this["BdrPixWidth"].Access.DeviceRead().XmlReadWrite();
            this["HFlip"].Access.ReadWrite();
            this["VFlip"].Access.ReadWrite();
            this["LabelEnabled"].Access.ReadWrite();
            this["LabelFormat"].Access.ReadWrite();
            this["LabelPosition"].Access.ReadWrite();
            this["LabelText"].Access.ReadWrite();
            this["LabelInverse"].Access.ReadWrite();
            this["LabelBorderWidth"].Access.ReadWrite();
            this["LabelBorderRGB"].Access.ReadWrite();
        }
    }

    public class MWPRegionMetaData : DeviceModelMetaData
    {
        /// <summary>
        /// All region settings here use full ReadWrite, unlike the meeting region, which only reads
        /// them from the device.
        /// </summary>
        public override void OnBuild()
        {
            base.OnBuild();
            this["Alias"].Access.Ignore();
            this["TransitionType"].Access.ReadWrite();
            this["Status"].Access.ReadWrite();
            this["VideoSource"].Access.ReadWrite();
            this["Width"].Access.ReadWrite();
            this["Height"].Access.ReadWrite();
            this["OutXCentre"].Access.ReadWrite();
            this["OutYCentre"].Access.ReadWrite();
            this["BdrPixWidth"].Access.ReadWrite();
            this["BdrRGB"].Access.ReadWrite();
        }
    }
}
