/*
 * Maps each model type to the metadata class that defines its property access. Every pair is
 * registered in the constructor, after the base manager's constructor has run. Connector types are
 * paired with classes that inherit from one another, so a more specific connector also gets its
 * ancestors' rules.
 */
using Panther.Core.Model;

using Panther.Core.Model.FrontPanels;
namespace Panther.Core.Devices.Metadata
{
    public class VPMetaDataManager : CommonMetaDataManager
    {
        public VPMetaDataManager() : base ()
        {
            Register<SystemSettings, SystemSettingsMetaData> ();
            Register<OutputsSync, VPLayoutsSyncMetaData> ();
            Register<CanvasOptions, VPCanvasOptionsMetaData> ();
            Register<VPSystemTemperatureControlSettings, VPSystemTemperatureControlSettingsMetaData> ();
            Register<VPSystemSensorsSettings, VPSystemSensorsSettingsMetaData> ();
            Register<Canvas, VPCanvasMetaData> ();
            Register<Layout, VPLayoutMetaData> ();
            Register<Storyboard, VPStoryboardMetaData> ();
            Register<Window, VPWindowMetaData> ();
            Register<Label, VPLabelMetaData> ();
            Register<Connector, VPConnectorMetaData> ();
            Register<InputConnector, VPInputConnectorMetaData> ();
            Register<OutputConnector, VPOutputConnectorMetaData> ();
            Register<AudioInputConnector, VPAudioInputConnectorMetaData> ();
            Register<SPDIFInputConnector, VPSPDIFInputConnectorMetaData> ();
            Register<AudioOutputConnector, VPAudioOutputConnectorMetaData> ();
            Register<SPDIFOutputConnector, VPSPDIFOutputConnectorMetaData> ();
            Register<InputMap, VPInputMapMetaData> ();
            Register<VideoInputConnector, VPVideoInputConnectorMetaData> ();
            // The Legacy classes serve the HDBaseT, HDMI, Media4K and SDI input types, while
            // VPHDMI4KInputConnector gets its own class. HDMI4KInputConnector's class, for
            // example, builds the connector, video-input and HDCP rules before its HDMI rule.
            Register<HDBaseTInputConnector, LegacyHDBaseTInputConnectorMetaData> ();
            Register<HDMI2KInputConnector, LegacyHDMI2KInputConnectorMetaData> ();
            Register<HDMI4KInputConnector, LegacyHDMI4KInputConnectorMetaData> ();
            Register<VPHDMI4KInputConnector, VPHDMI4KInputConnectorMetaData> ();
            Register<Media4KInputConnector, LegacyMedia4KInputConnectorMetaData> ();
            Register<SDIInputConnector, LegacySDIInputConnectorMetaData> ();
            Register<RefLockInputConnector, RefLockInputConnectorMetaData> ();
            // SourceLinkDebug is paired with a class derived from ClassMetaData instead of
            // DeviceModelMetaData.
            Register<SourceLinkDebug, VPSourceLinkDebugMetaData> ();
            Register<OutputMap, VPOutputMapMetaData> ();
            Register<VideoOutputConnector, VPVideoOutputConnectorMetaData> ();
            Register<VPHDMI2KOutputConnector, VPHDMI2KOutputConnectorMetaData> ();
            Register<VPHDMI4KOutputConnector, VPHDMI4KOutputConnectorMetaData> ();
            Register<SDIOutputConnector, VPSDIOutputConnectorMetaData> ();
            Register<VPFrontPanelBacklight, VPFrontPanelBacklightMetaData> ();
            Register<VPFrontPanelDisplay, VPFrontPanelDisplayMetaData> ();
            Register<VPFrontPanel, VPFrontPanelMetaData> ();
        }
    }
}
