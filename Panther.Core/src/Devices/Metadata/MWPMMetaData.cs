/*
 * Sets up access rules for each model type of the MWPM device family. The manager's constructor
 * pairs each model type with a metadata class. Each class's OnBuild runs its base OnBuild first
 * and then adjusts the access chain of entries looked up by name. Connector metadata forms an
 * inheritance ladder: generic connector, then input or output, then audio or video, then single
 * connector kinds. Each level therefore adds to or refines what its ancestors set. Video output
 * entries get predicate methods, defined here, that check the connector's number and its card.
 */
using Panther.Core.Model;
using Panther.Core.Model.FrontPanels;

namespace Panther.Core.Devices.Metadata
{
    /// <summary>
    /// Registration covers base model types such as Connector and VideoInputConnector as well as
    /// concrete ones. MWPMHDCPVideoOutputConnectorMetaData is not registered itself; it is the base
    /// of the five HDCP output metadata classes below.
    /// </summary>
    public class MWPMeetingMetaDataManager : CommonMetaDataManager
    {
        public MWPMeetingMetaDataManager()
        {
            //      Registration
            Register<SystemSettings, MWPMSystemSettingsMetaData>();
            Register<MeetingControl, MWPMControlMetaData>();
            Register<Canvas, MWPMCanvasMetaData>();
            Register<Layout, MWPMLayoutMetaData>();
            Register<Storyboard, MWPMStoryboardMetaData>();
            Register<MWPWindow, MWPMWindowMetaData>();
            Register<Region, MWPMRegionMetaData>();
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

    public class MWPMSystemSettingsMetaData : SystemSettingsMetaData
    {
        public override void OnBuild()
        {
            // Calling base.OnBuild first means the entries adjusted afterwards are changed only
            // after the base class has configured them.
            base.OnBuild();
            this["OperatingMode"].Access.DeviceRead().XmlReadWrite();
        }
    }

    /// <summary>
    /// Among the managers here, only this one registers MeetingControl. FullName and Alias are
    /// ignored, view and preset state are device-read and kept in XML, and the toggles get plain
    /// ReadWrite.
    /// </summary>
    public class MWPMControlMetaData : DeviceModelMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();
            this["FullName"].Access.Ignore();
            this["Alias"].Access.Ignore();
            this["ViewState"].Access.DeviceRead().XmlReadWrite();
            this["PresetCurrent"].Access.DeviceRead().XmlReadWrite();
            this["PresentCurrent"].Access.DeviceRead().XmlReadWrite();
            this["CutToBlack"].Access.ReadWrite();
            this["AudioMute"].Access.ReadWrite();
            this["LabelsShow"].Access.ReadWrite();
        }
    }

    public class MWPMCanvasMetaData : DeviceModelMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();
            // WindowList and LayoutList get XML access only, with no device read call.
            this["WindowList"].Access.XmlReadWrite();
            this["LayoutList"].Access.XmlReadWrite();
        }
    }

    public class MWPMLayoutMetaData : DeviceModelMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();
            // A layout's Canvas gets XmlRead rather than XmlReadWrite, whereas the storyboard's
            // Canvas uses XmlReadWrite.
            this["Canvas"].Access.DeviceRead().XmlRead();
            this["CanWidth4kUnit"].Access.ReadWrite();
            this["CanHeight4kUnit"].Access.ReadWrite();
            this["CanXCentre"].Access.DeviceRead().XmlReadWrite();
            this["CanYCentre"].Access.DeviceRead().XmlReadWrite();
            this["Mode"].Access.DeviceRead().XmlReadWrite();
            this["OutputList"].Access.XmlReadWrite();
        }
    }

    public class MWPMStoryboardMetaData : DeviceModelMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();
            this["Alias"].Access.Ignore();
            this["Name"].Access.DeviceRead().XmlReadWrite();
            this["Canvas"].Access.DeviceRead().XmlReadWrite();
        }
    }

    public class MWPMWindowMetaData : DeviceModelMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();
            this["Alias"].Access.Ignore();
            // Canvas is only device-read, with no XML access call, unlike Input and WDPQ.
            this["Canvas"].Access.DeviceRead();
            this["Input"].Access.DeviceRead().XmlReadWrite();
            this["WDPQ"].Access.DeviceRead().XmlReadWrite();
            this["FTB"].Access.ReadWrite();
            this["LabelText"].Access.ReadWrite();
        }
    }

    public class MWPMRegionMetaData : DeviceModelMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();
            this["Alias"].Access.Ignore();
            this["Status"].Access.DeviceRead().XmlReadWrite();
            this["VideoSource"].Access.DeviceRead().XmlReadWrite();
            this["Width"].Access.DeviceRead().XmlReadWrite();
            this["Height"].Access.DeviceRead().XmlReadWrite();
            this["OutXCentre"].Access.DeviceRead().XmlReadWrite();
            this["OutYCentre"].Access.DeviceRead().XmlReadWrite();
        }
    }

    /// <summary>
    /// This class has the same entries as the region class above plus Region, which, like a
    /// layout's Canvas, is only XML-read. MWPMetaDataManager also registers this class for
    /// StoryboardRegion.
    /// </summary>
    public class MWPMStoryboardRegionMetaData : DeviceModelMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();
            this["Alias"].Access.Ignore();
            this["Region"].Access.DeviceRead().XmlRead();
            this["Status"].Access.DeviceRead().XmlReadWrite();
            this["VideoSource"].Access.DeviceRead().XmlReadWrite();
            this["Width"].Access.DeviceRead().XmlReadWrite();
            this["Height"].Access.DeviceRead().XmlReadWrite();
            this["OutXCentre"].Access.DeviceRead().XmlReadWrite();
            this["OutYCentre"].Access.DeviceRead().XmlReadWrite();
        }
    }

    public class MWPMConnectorMetaData : DeviceModelMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();

            // Every connector metadata class below inherits these two entries. Number gets XML
            // access without a device read, and Status is device-read.
            this["Number"].Access.XmlReadWrite();
            this["Status"].Access.DeviceRead().XmlReadWrite();
        }
    }

    /// <summary>
    /// This class adds nothing, but it gives InputConnector its own registered class and is the
    /// root of the audio and video input classes.
    /// </summary>
    public class MWPMInputConnectorMetaData : MWPMConnectorMetaData
    {
    }

    public class MWPMAudioInputConnectorMetaData : MWPMInputConnectorMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();

            this["AudioLevel"].Access.ReadWrite();
            this["AudioMute"].Access.ReadWrite();
        }
    }

    public class MWPMVideoInputConnectorMetaData : MWPMInputConnectorMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();

            // Only the two resolution entries add DeviceReadOnFullSync; the entries after them get
            // plain ReadWrite.
            this["Set_Resolution"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
            this["Measured_Resolution"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();

            this["EDID_Filename"].Access.ReadWrite();
            this["Brightness"].Access.ReadWrite();
            this["Contrast"].Access.ReadWrite();
            this["ColourScale"].Access.ReadWrite();
            this["Dither"].Access.ReadWrite();
            this["TPG"].Access.ReadWrite();
            this["AudioLevel"].Access.ReadWrite();
            this["AudioMute"].Access.ReadWrite();
        }
    }

    /// <summary>
    /// The DVIU, HDBaseT, HDMI2K and HDMI4K inputs repeat the HDCP_Enabled, HDCP_Required and HDMI
    /// entries. DVIU adds TypeChoice and HDBaseT adds ReachMode. All of them except HDMI2K add
    /// AnH_Offset and AnV_Offset.
    /// </summary>
    public class MWPMDVIUInputConnectorMetaData : MWPMVideoInputConnectorMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();

            this["HDCP_Enabled"].Access.ReadWrite();
            this["HDCP_Required"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
            this["HDMI"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
            this["TypeChoice"].Access.ReadWrite();
            this["AnH_Offset"].Access.ReadWrite();
            this["AnV_Offset"].Access.ReadWrite();
        }
    }

    public class MWPMHDBaseTInputConnectorMetaData : MWPMVideoInputConnectorMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();

            this["HDCP_Enabled"].Access.ReadWrite();
            this["HDCP_Required"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
            this["HDMI"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
            this["ReachMode"].Access.ReadWrite();
            this["AnH_Offset"].Access.ReadWrite();
            this["AnV_Offset"].Access.ReadWrite();
        }
    }

    public class MWPMHDMI2KInputConnectorMetaData : MWPMVideoInputConnectorMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();

            this["HDCP_Enabled"].Access.ReadWrite();
            this["HDCP_Required"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
            this["HDMI"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
        }
    }

    public class MWPMHDMI4KInputConnectorMetaData : MWPMVideoInputConnectorMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();

            this["HDCP_Enabled"].Access.ReadWrite();
            this["HDCP_Required"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
            // Here HDMI gets device reads but no XML access call, unlike the HDMI entry of the
            // other three HDCP-capable inputs.
            this["HDMI"].Access.DeviceRead().DeviceReadOnFullSync();
            this["AnH_Offset"].Access.ReadWrite();
            this["AnV_Offset"].Access.ReadWrite();
        }
    }

    public class MWPMMedia4KInputConnectorMetaData : MWPMVideoInputConnectorMetaData
    {
    }

    public class MWPMSDIInputConnectorMetaData : MWPMVideoInputConnectorMetaData
    {
    }

    /// <summary>
    /// SPDIF input inherits AudioLevel and AudioMute from the audio input class unchanged.
    /// </summary>
    public class MWPMSPDIFInputConnectorMetaData : MWPMAudioInputConnectorMetaData
    {
    }

    public class MWPMOutputConnectorMetaData : MWPMConnectorMetaData
    {
    }

    public class MWPMAudioOutputConnectortMetaData : MWPMOutputConnectorMetaData
    {
    }

    public class MWPMVideoOutputConnectorMetaData : MWPMOutputConnectorMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();
            // Each of these entries is ReadWrite and has IfOut1 attached through
            // DeviceConditionalWrite.
            this["Resolution"].Access.ReadWrite().DeviceConditionalWrite(IfOut1);
            this["AnalogType"].Access.ReadWrite().DeviceConditionalWrite(IfOut1);
            this["ColourScale"].Access.ReadWrite().DeviceConditionalWrite(IfOut1);
            this["GammaRed"].Access.ReadWrite().DeviceConditionalWrite(IfOut1);
            this["GammaGreen"].Access.ReadWrite().DeviceConditionalWrite(IfOut1);
            this["GammaBlue"].Access.ReadWrite().DeviceConditionalWrite(IfOut1);
            // Two DeviceConditionalWrite calls are chained, attaching both IfOut1 and
            // IfClonningSupported to the same entry.
            this["CloneOutput"].Access.ReadWrite()
                .DeviceConditionalWrite(IfOut1)
                .DeviceConditionalWrite(IfClonningSupported);
        }

        /// <summary>
        /// Returns true only for a VideoOutputConnector whose Number is 1, and pValue is not
        /// consulted. For example, a connector numbered 2 gives false. A null obj or another type
        /// also gives false, because the as-cast yields null.
        /// </summary>
        protected bool IfOut1(object obj, object pValue)
        {
            var vo = obj as VideoOutputConnector;
            return vo != null && vo.Number == 1;
        }

        /// <summary>
        /// For a VideoOutputConnector, returns the SupportsCloningToSecondOutput flag of its Card,
        /// taken as an OutputCard. A null or non-VideoOutputConnector obj gives false, and pValue
        /// is not consulted.
        /// </summary>
        protected bool IfClonningSupported(object obj, object pValue)
        {
            var vo = obj as VideoOutputConnector;
            return vo != null && (vo.Card as OutputCard).SupportsCloningToSecondOutput;
        }
    }

    /// <summary>
    /// HDCP_Downstream uses the same output-1 predicate as the base class's entries. SDI output
    /// derives from the plain video output class instead, so it gets no HDCP entries.
    /// </summary>
    public class MWPMHDCPVideoOutputConnectorMetaData : MWPMVideoOutputConnectorMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();
            this["HDCP_Active"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
            this["HDCP_Downstream"].Access.ReadWrite().DeviceConditionalWrite(IfOut1);
        }
    }

    public class MWPMDVIIOutputConnectorMetaData : MWPMHDCPVideoOutputConnectorMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();

            this["HDMI"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
        }
    }

    public class MWPMDVIUOutputConnectorMetaData : MWPMHDCPVideoOutputConnectorMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();

            this["HDMI"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
        }
    }

    public class MWPMHDBaseTOutputConnectorMetaData : MWPMHDCPVideoOutputConnectorMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();
            // ReachMode also gets the IfOut1 predicate, while HDMI is device-read without a write
            // condition.
            this["ReachMode"].Access.ReadWrite().DeviceConditionalWrite(IfOut1);
            this["HDMI"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
        }
    }

    public class MWPMHDMI2KOutputConnectorMetaData : MWPMHDCPVideoOutputConnectorMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();

            this["HDMI"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
        }
    }

    public class MWPMHDMI4KOutputConnectorMetaData : MWPMHDCPVideoOutputConnectorMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();

            this["HDMI"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
        }
    }

    public class MWPMSDIOutputConnectorMetaData : MWPMVideoOutputConnectorMetaData
    {
    }

    /// <summary>
    /// No audio or output class above adds entries, so SPDIF output carries only the
    /// connector-level Number and Status.
    /// </summary>
    public class MWPMSPDIFOutputConnectortMetaData : MWPMAudioOutputConnectortMetaData
    {
    }

    /// <summary>
    /// Lock and Logo get ReadWrite. The VWP front panel has Brightness in place of Logo.
    /// </summary>
    public class MWPMFrontPanelMetaData : DeviceModelMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();

            this["Alias"].Access.Ignore();
            this["FullName"].Access.Ignore();
            this["Lock"].Access.ReadWrite();
            this["Logo"].Access.ReadWrite();
        }
    }
}
