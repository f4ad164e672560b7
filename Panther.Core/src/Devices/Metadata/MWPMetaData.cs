/*
 * Sets up metadata for the MWP device family in the same way as the MWPM manager. The constructor
 * registers a metadata class per model type, and each OnBuild runs its base and then adjusts named
 * entries. Only system settings, canvas, layout, storyboard, window and region get MWP-specific
 * classes. Storyboard region, every connector type and the front panel reuse the MWPM classes, and
 * MeetingControl is not registered.
 */
using Panther.Core.Model;
using Panther.Core.Model.FrontPanels;

namespace Panther.Core.Devices.Metadata
{
    public class MWPMetaDataManager : CommonMetaDataManager
    {
        public MWPMetaDataManager()
        {
            //      Registration
            Register<SystemSettings, MWPSystemSettingsMetaData>();
            Register<Canvas, MWPCanvasMetaData>();
            Register<Layout, MWPLayoutMetaData>();
            Register<Storyboard, MWPStoryboardMetaData>();
            Register<MWPWindow, MWPWindowMetaData>();
            Register<Region, MWPRegionMetaData>();
            // From here on, each registration names an MWPM class, so changing one of those
            // classes also changes MWP devices.
            Register<StoryboardRegion, MWPMStoryboardRegionMetaData>();
            Register<Connector, MWPMConnectorMetaData>();
            Register<InputConnector, MWPMInputConnectorMetaData>();
            Register<OutputConnector, MWPMOutputConnectorMetaData>();
            Register<AudioInputConnector, MWPMAudioInputConnectorMetaData>();
            Register<SPDIFInputConnector, MWPMSPDIFInputConnectorMetaData>();
            Register<AudioOutputConnector, MWPMAudioOutputConnectortMetaData>();
            Register<SPDIFOutputConnector, MWPMSPDIFOutputConnectortMetaData>();
            Register<VideoInputConnector, MWPMVideoInputConnectorMetaData>();
            Register<DVIUInputConnector, MWPMDVIUInputConnectorMetaData>();
            Register<HDBaseTInputConnector, MWPMHDBaseTInputConnectorMetaData>();
            Register<HDMI2KInputConnector, MWPMHDMI2KInputConnectorMetaData>();
            Register<HDMI4KInputConnector, MWPMHDMI4KInputConnectorMetaData>();
            Register<Media4KInputConnector, MWPMMedia4KInputConnectorMetaData>();
            Register<SDIInputConnector, MWPMSDIInputConnectorMetaData>();
            Register<VideoOutputConnector, MWPMVideoOutputConnectorMetaData>();
            Register<DVIIOutputConnector, MWPMDVIIOutputConnectorMetaData>();
            Register<DVIUOutputConnector, MWPMDVIUOutputConnectorMetaData>();
            Register<HDBaseTOutputConnector, MWPMHDBaseTOutputConnectorMetaData>();
            Register<HDMI2KOutputConnector, MWPMHDMI2KOutputConnectorMetaData>();
            Register<HDMI4KOutputConnector, MWPMHDMI4KOutputConnectorMetaData>();
            Register<SDIOutputConnector, MWPMSDIOutputConnectorMetaData>();
            Register<FrontPanel, MWPMFrontPanelMetaData>();
        }
    }

    /// <summary>
    /// OperatingMode is handled the same way as in MWPMSystemSettingsMetaData.
    /// </summary>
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
            // StbdCurrent is the one entry this canvas adds over the MWPM canvas; it is
            // device-read and kept in XML.
            this["StbdCurrent"].Access.DeviceRead().XmlReadWrite();
        }
    }

    /// <summary>
    /// This class has the same entries and access chains as MWPMLayoutMetaData.
    /// </summary>
    public class MWPLayoutMetaData : DeviceModelMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();
            this["Canvas"].Access.DeviceRead().XmlRead();
            this["CanWidth4kUnit"].Access.ReadWrite();
            this["CanHeight4kUnit"].Access.ReadWrite();
            this["CanXCentre"].Access.DeviceRead().XmlReadWrite();
            this["CanYCentre"].Access.DeviceRead().XmlReadWrite();
            this["Mode"].Access.DeviceRead().XmlReadWrite();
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

    /// <summary>
    /// Unlike the MWPM window, this class does not set Alias to Ignore. Its geometry, z-order and
    /// border entries are device-read and kept in XML. FTB, the flips and the label settings get
    /// plain ReadWrite.
    /// </summary>
    public class MWPWindowMetaData : DeviceModelMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();

            this["WDPQ"].Access.DeviceRead().XmlReadWrite();
            this["Canvas"].Access.DeviceRead();
            this["Input"].Access.DeviceRead().XmlReadWrite();
            this["CanWidth"].Access.DeviceRead().XmlReadWrite();
            this["CanHeight"].Access.DeviceRead().XmlReadWrite();
            this["CanXCentre"].Access.DeviceRead().XmlReadWrite();
            this["CanYCentre"].Access.DeviceRead().XmlReadWrite();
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

    /// <summary>
    /// Every entry except the ignored Alias uses plain ReadWrite. The MWPM region instead uses
    /// DeviceRead().XmlReadWrite() for Status, VideoSource, size and centre. TransitionType and the
    /// two border entries are not set in the MWPM region.
    /// </summary>
    public class MWPRegionMetaData : DeviceModelMetaData
    {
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
