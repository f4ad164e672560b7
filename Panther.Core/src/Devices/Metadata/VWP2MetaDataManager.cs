/*
 * Maps model types to their metadata classes for this device family, and defines the VWP2-specific
 * metadata classes. Each OnBuild calls base.OnBuild first, then adjusts named properties through
 * the access extension chains. Because those helpers append, a chain adds to whatever the base
 * class set, while Ignore wipes it. Predicates such as IfFreeWindow decide per object whether a
 * conditional entry applies.
 */
using Panther.Core.Model;
using Panther.Core.Model.FrontPanels;

namespace Panther.Core.Devices.Metadata
{
    public class VWP2MetaDataManager : CommonMetaDataManager
    {
        /// <summary>
        /// Some model types map to the shared VWP metadata classes and others to the VWP2 classes
        /// below, so a change to a VWP class also affects this device.
        /// </summary>
        public VWP2MetaDataManager()
        {
            Register<SystemSettings, SystemSettingsMetaData>();
            Register<OutputsSync, VWP2LayoutsSyncMetaData>();
            Register<VWP2SystemTemperatureControlSettings, VWP2SystemTemperatureControlSettingsMetaData>();
            Register<VWP2SystemSensorsSettings, VWP2SystemSensorsSettingsMetaData>();
            Register<Canvas, VWP2CanvasMetaData>();
            Register<Layout, VWP2LayoutMetaData>();
            Register<Storyboard, VWPStoryboardMetaData>();
            Register<Window, VWP2WindowMetaData>();
            Register<Connector, VWPConnectorMetaData>();
            Register<InputConnector, VWPInputConnectorMetaData>();
            Register<OutputConnector, VWPOutputConnectorMetaData>();
            Register<AudioInputConnector, VWPAudioInputConnectorMetaData>();
            Register<SPDIFInputConnector, VWPSPDIFInputConnectorMetaData>();
            Register<AudioOutputConnector, VWPAudioOutputConnectortMetaData>();
            Register<SPDIFOutputConnector, VWPSPDIFOutputConnectortMetaData>();
            Register<VideoInputConnector, VWPVideoInputConnectorMetaData>();
            Register<DVIUInputConnector, VWPDVIUInputConnectorMetaData>();
            Register<HDBaseTInputConnector, VWPHDBaseTInputConnectorMetaData>();
            Register<HDMI2KInputConnector, VWPHDMI2KInputConnectorMetaData>();
            Register<HDMI4KInputConnector, VWPHDMI4KInputConnectorMetaData>();
            Register<VWP2HDMI4KInputConnector, VWP2HDMI4KInputConnectorMetaData>();
            Register<Media4KInputConnector, VWPMedia4KInputConnectorMetaData>();
            Register<SDIInputConnector, VWPSDIInputConnectorMetaData>();
            Register<SourceLinkDebug, VWP2SourceLinkDebugMetaData>();
            Register<VideoOutputConnector, VWP2VideoOutputConnectorMetaData>();
            Register<DVIIOutputConnector, VWPDVIIOutputConnectorMetaData>();
            Register<DVIUOutputConnector, VWPDVIUOutputConnectorMetaData>();
            Register<HDBaseTOutputConnector, VWPHDBaseTOutputConnectorMetaData>();
            Register<VWP2HDMI2KOutputConnector, VWPHDMI2KOutputConnectorMetaData>();
            Register<VWP2HDMI4KOutputConnector, VWPHDMI4KOutputConnectorMetaData>();
            Register<SDIOutputConnector, VWP2SDIOutputConnectorMetaData>();
            Register<VWP2FrontPanelBacklight, VWP2FrontPanelBacklightMetaData>();
            Register<VWP2FrontPanelDisplay, VWP2FrontPanelDisplayMetaData>();
            Register<VWP2FrontPanel, VWP2FrontPanelMetaData>();
        }
    }

    public class VWP2WindowMetaData : DeviceModelMetaData
    {
        public override void OnBuild()
        {
            // This must run first, so the chains below append to the base entries, or in the case
            // of Ignore, clear them.
            base.OnBuild();

            // After this chain, WDPQ holds five entries: the four from ReadWrite plus a device
            // write gated by IfFreeWindow. Input is built the same way.
            this["WDPQ"].Access.ReadWrite().DeviceConditionalWrite(IfFreeWindow);
            // Only a device write is added here, and no XML entries. Any other access comes from
            // the base class.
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
            this["AccountForBezel"].Access.ReadWrite();
            this["KeyingEnabled"].Access.ReadWrite();
            this["KeyingYMax"].Access.ReadWrite();
            this["KeyingYMin"].Access.ReadWrite();
            this["KeyingYSoft"].Access.ReadWrite();
            this["IsLocked"].Access.ReadWrite();
            this["IsVisible"].Access.ReadWrite();
        }

        /// <summary>
        /// True only for a Window whose IsFixed is false. For null or a non-Window, the nullable
        /// result is null, which does not equal false, so the method returns false. The value
        /// argument is ignored.
        /// </summary>
        protected bool IfFreeWindow(object obj, object pValue) => (obj as Window)?.IsFixed == false;
    }

    public class VWP2LayoutsSyncMetaData : DeviceModelMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();

            // After this, FullName and Alias have empty access lists, whatever the base class
            // added.
            this["FullName"].Access.Ignore();
            this["Alias"].Access.Ignore();
            this["LockMode"].Access.ReadWrite();
            this["LockSource"].Access.ReadWrite();
            // LockStatus is read from the device, including on full sync, and is read from and
            // written to XML. It gets no device write, so it is never pushed to the device by
            // these entries.
            this["LockStatus"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
        }
    }

    public class VWP2CanvasMetaData : VWPCanvasMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();

            // The grid settings get XML entries only, with no device access added here.
            this["GridSpacingHeight"].Access.XmlReadWrite();
            this["GridSpacingWidth"].Access.XmlReadWrite();
            this["ShowGridLines"].Access.XmlReadWrite();

            this["PixelScaleX"].Access.ReadWrite();
            this["PixelScaleY"].Access.ReadWrite();
        }
    }

    public class VWP2LayoutMetaData : VWPLayoutMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();

            this["FrameRate"].Access.ReadWrite();
            this["Lock"].Access.ReadWrite();
        }
    }

    public class VWP2HDMI4KInputConnectorMetaData : HDCPVWPVideoInputConnectorMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();

            // Clears what the HDCP base metadata set for this property, so HDCP_Required has no
            // access at all.
            this["HDCP_Required"].Access.Ignore();
            this["HDCP_Version"].Access.ReadWrite();
            this["HDCP_Status"].Access.ReadWrite();
            // HDMI follows the same pattern as LockStatus: device and full-sync reads plus XML
            // both ways, but no device write.
            this["HDMI"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
            this["AnH_Offset"].Access.ReadWrite();
            this["AnV_Offset"].Access.ReadWrite();
        }
    }

    public class VWP2SourceLinkDebugMetaData : ClassMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();

            // Every entry for each Sync_ property uses the same predicate. The chain adds a device
            // read, a full-sync read, and an XML read and write, with no device write.
            this["Sync_Status"].Access.DeviceConditionalRead(IfSourceLinkingSupported).DeviceConditionalReadOnFullSync(IfSourceLinkingSupported).XmlConditionalReadWrite(IfSourceLinkingSupported);
            this["Sync_Total"].Access.DeviceConditionalRead(IfSourceLinkingSupported).DeviceConditionalReadOnFullSync(IfSourceLinkingSupported).XmlConditionalReadWrite(IfSourceLinkingSupported);
            this["Sync_Frames"].Access.DeviceConditionalRead(IfSourceLinkingSupported).DeviceConditionalReadOnFullSync(IfSourceLinkingSupported).XmlConditionalReadWrite(IfSourceLinkingSupported);
            this["Sync_Offset"].Access.DeviceConditionalRead(IfSourceLinkingSupported).DeviceConditionalReadOnFullSync(IfSourceLinkingSupported).XmlConditionalReadWrite(IfSourceLinkingSupported);
            this["Sync_Drift"].Access.DeviceConditionalRead(IfSourceLinkingSupported).DeviceConditionalReadOnFullSync(IfSourceLinkingSupported).XmlConditionalReadWrite(IfSourceLinkingSupported);
        }

        /// <summary>
        /// False for anything that is not a SourceLinkDebug. Otherwise the result is
        /// SupportsSourceLinking from the input card of the debug object's video input connector.
        /// The value argument is ignored.
        /// </summary>
        protected bool IfSourceLinkingSupported(object obj, object pValue) => obj is SourceLinkDebug sourceLinkDebug && (sourceLinkDebug.VideoInputConnector.Card as InputCard).SupportsSourceLinking;
    }

    public class VWP2OutputConnectorMetaData : VWPConnectorMetaData
    {
    }

    /// <summary>
    /// Adds nothing to the VWP video output metadata. It still gives VideoOutputConnector its own
    /// registered type in the VWP2 manager.
    /// </summary>
    public class VWP2VideoOutputConnectorMetaData : VWPVideoOutputConnectorMetaData
    {
    }
}
