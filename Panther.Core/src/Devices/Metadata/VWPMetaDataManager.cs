/*
 * Builds the VWP property-access metadata. The manager's constructor pairs each model type with a
 * metadata class through Register. Each metadata class's OnBuild calls base.OnBuild() and then
 * configures named properties through their Access chains. Because the connector classes form
 * inheritance chains, a concrete connector accumulates every OnBuild up its chain, base first. For
 * example, VWPDVIUInputConnectorMetaData runs VWPConnectorMetaData,
 * VWPVideoInputConnectorMetaData, HDCPVWPVideoInputConnectorMetaData and then its own entries.
 * Some entries are guarded by predicates, IfSourceLinkingSupported and IfNotCloned, which decide
 * from the connector's number, card and IsClonedTo value.
 */
using Panther.Core.Model;
using Panther.Core.Model.FrontPanels;

namespace Panther.Core.Devices.Metadata
{
    /// <summary>
    /// Only a constructor is declared. All pairing happens there, after the CommonMetaDataManager
    /// constructor has run.
    /// </summary>
    public class VWPMetaDataManager : CommonMetaDataManager
    {
        public VWPMetaDataManager()
        {
            // SystemSettings is paired with SystemSettingsMetaData. Every other pair below uses a
            // VWP-prefixed metadata class.
            this.Register<SystemSettings, SystemSettingsMetaData>();

            this.Register<Canvas, VWPCanvasMetaData>();
            this.Register<Layout, VWPLayoutMetaData>();
            this.Register<Storyboard, VWPStoryboardMetaData>();
            this.Register<Window, VWPWindowMetaData>();
            this.Register<Connector, VWPConnectorMetaData>();

            // The generic InputConnector and OutputConnector types get connector-level metadata
            // only. Their classes add nothing of their own to VWPConnectorMetaData's Number and
            // Status entries.
            this.Register<InputConnector, VWPInputConnectorMetaData>();
            this.Register<OutputConnector, VWPOutputConnectorMetaData>();

            // SPDIF input metadata derives from the audio input class unchanged, so SPDIF inputs
            // get exactly the AudioEnable, AudioLevel and AudioMute entries plus Number and
            // Status.
            this.Register<AudioInputConnector, VWPAudioInputConnectorMetaData>();
            this.Register<SPDIFInputConnector, VWPSPDIFInputConnectorMetaData>();
            // The audio output class names end in Connectort. They are referenced by type, so that
            // spelling has to be kept wherever these classes are used.
            this.Register<AudioOutputConnector, VWPAudioOutputConnectortMetaData>();
            this.Register<SPDIFOutputConnector, VWPSPDIFOutputConnectortMetaData>();

            // DVIU, HDBaseT, HDMI2K and HDMI4K inputs derive through
            // HDCPVWPVideoInputConnectorMetaData. Media4K and SDI take
            // VWPVideoInputConnectorMetaData unchanged and so get no HDCP entries.
            this.Register<VideoInputConnector, VWPVideoInputConnectorMetaData>();
            this.Register<DVIUInputConnector, VWPDVIUInputConnectorMetaData>();
            this.Register<HDBaseTInputConnector, VWPHDBaseTInputConnectorMetaData>();
            this.Register<HDMI2KInputConnector, VWPHDMI2KInputConnectorMetaData>();
            this.Register<HDMI4KInputConnector, VWPHDMI4KInputConnectorMetaData>();
            this.Register<Media4KInputConnector, VWPMedia4KInputConnectorMetaData>();
            this.Register<SDIInputConnector, VWPSDIInputConnectorMetaData>();


            // DVII, DVIU and HDBaseT outputs derive from HDCPVWPVideoOutputConnectorMetaData. That
            // class itself builds on VWPVideoOutputConnectorMetaData, so they get the full video
            // output list plus HDCP entries.
            this.Register<VideoOutputConnector, VWPVideoOutputConnectorMetaData>();
            this.Register<DVIIOutputConnector, VWPDVIIOutputConnectorMetaData>();
            this.Register<DVIUOutputConnector, VWPDVIUOutputConnectorMetaData>();
            this.Register<HDBaseTOutputConnector, VWPHDBaseTOutputConnectorMetaData>();
            this.Register<HDMI2KOutputConnector, VWPHDMI2KOutputConnectorMetaData>();
            this.Register<HDMI4KOutputConnector, VWPHDMI4KOutputConnectorMetaData>();
            this.Register<SDIOutputConnector, VWPSDIOutputConnectorMetaData>();

            // Front panel model types come from the Panther.Core.Model.FrontPanels namespace
            // imported above.
            this.Register<FrontPanel, VWPFrontPanelMetaData>();
            this.Register<FrontPanelButton, VWPFrontPanelButtonMetaData>();
        }
    }

    /// <summary>
    /// <para>
    /// <b>Changes</b>
    ///     <list type="bullet">
    ///         <item> Release 40.1          Nov 2014. NEW</item>
    ///     </list>
    /// </para>
    /// </summary>
    public class VWPCanvasMetaData : DeviceModelMetaData
    {
        /// <summary>
        /// Canvas entries are unconditional. None of them is guarded by a predicate.
        /// </summary>
        public override void OnBuild()
        {
            base.OnBuild();
            // WindowList and LayoutList get only XmlReadWrite, with no device access call. The
            // audio entries below use ReadWrite instead.
            this["WindowList"].Access.XmlReadWrite();
            this["LayoutList"].Access.XmlReadWrite();
            // StbdCurrent is device-read and kept in XML but is not given a device write call.
            this["StbdCurrent"].Access.DeviceRead().XmlReadWrite();
            this["AudioMode"].Access.ReadWrite();
            this["AudioMute"].Access.ReadWrite();
            this["AudioVolume"].Access.ReadWrite();
            this["AudioSource"].Access.ReadWrite();
            this["AudioFollowWindow"].Access.ReadWrite();
        }
    }
    /// <summary>
    /// <para>
    /// <b>Changes</b>
    ///     <list type="bullet">
    ///         <item> Release 40.1          Nov 2014. NEW</item>
    ///     </list>
    /// </para>
    /// </summary>
    public class VWPLayoutMetaData : DeviceModelMetaData
    {
        /// <summary>
        /// Layout entries mix three kinds: a device-write-only Canvas, ReadWrite geometry, and
        /// XML-only or device-read Mode and OutputList.
        /// </summary>
        public override void OnBuild()
        {
            base.OnBuild();
            // Canvas gets DeviceWrite only, with no read call. VWPWindowMetaData configures its
            // Canvas the same way, whereas VWPStoryboardMetaData uses ReadWrite.
            this["Canvas"].Access.DeviceWrite();
            this["CanWidth4kUnit"].Access.ReadWrite();
            this["CanHeight4kUnit"].Access.ReadWrite();
            this["CanXCentre"].Access.ReadWrite();
            this["CanYCentre"].Access.ReadWrite();
            // Mode follows the same device-read plus XML pattern as the canvas StbdCurrent entry.
            this["Mode"].Access.DeviceRead().XmlReadWrite();
            this["OutputList"].Access.XmlReadWrite();
        }
    }
    /// <summary>
    /// <para>
    /// <b>Changes</b>
    ///     <list type="bullet">
    ///         <item> Release 40.1          Nov 2014. NEW</item>
    ///     </list>
    /// </para>
    /// </summary>
    public class VWPStoryboardMetaData : DeviceModelMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();
            // Only the storyboard class among canvas, layout, storyboard and window sets Alias to
            // Ignore here.
            this["Alias"].Access.Ignore();
            this["Name"].Access.ReadWrite();
            // Unlike layouts and windows, a storyboard's Canvas is ReadWrite rather than
            // DeviceWrite only.
            this["Canvas"].Access.ReadWrite();
            this["PixelScaleX"].Access.ReadWrite();
            this["PixelScaleY"].Access.ReadWrite();
        }
    }

    /// <summary>
    /// <para>
    /// <b>Changes</b>
    ///     <list type="bullet">
    ///         <item> V6.3X Dec 2013</item>
    ///         <item> V7.2X Jun 2017</item>
    ///     </list>
    /// </para>
    /// </summary>
    public class VWPWindowMetaData : DeviceModelMetaData
    {
        /// <summary>
        /// Every window entry except Canvas uses ReadWrite, and none is guarded by a predicate.
        /// </summary>
        public override void OnBuild()
        {
            base.OnBuild();
            this["WDPQ"].Access.ReadWrite();
            // Canvas is device-write only, matching VWPLayoutMetaData.
            this["Canvas"].Access.DeviceWrite();
            this["Input"].Access.ReadWrite();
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
            this["KeyingLayer"].Access.ReadWrite();
            this["KeyingYMax"].Access.ReadWrite();
            this["KeyingYMin"].Access.ReadWrite();
            this["KeyingYSoft"].Access.ReadWrite();
        }
    }

    /// <summary>
    /// <para>
    /// <b>Changes</b>
    ///     <list type="bullet">
    ///         <item> Release 40.1          Nov 2014. NEW</item>
    ///     </list>
    /// </para>
    /// </summary>
    public class VWPConnectorMetaData : DeviceModelMetaData
    {
        /// <summary>
        /// These two entries reach every input and output connector class below through
        /// inheritance.
        /// </summary>
        public override void OnBuild()
        {
            base.OnBuild();
            // Number is configured for XML only, with no device access call.
            this["Number"].Access.XmlReadWrite();
            // Status adds DeviceReadOnFullSync to the device-read and XML chain. The same
            // three-call chain is reused for the resolution and HDMI entries in the subclasses.
            this["Status"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
        }
    }

    /// <summary>
    /// <para>
    /// <b>Changes</b>
    ///     <list type="bullet">
    ///         <item> Release 40.1          Nov 2014. NEW</item>
    ///     </list>
    /// </para>
    /// </summary>
    public class VWPInputConnectorMetaData : VWPConnectorMetaData
    {
    }

    /// <summary>
    /// <para>
    /// <b>Changes</b>
    ///     <list type="bullet">
    ///          <item> Release 40.1          Nov 2014. NEW</item>
    ///     </list>
    /// </para>
    /// </summary>
    public class VWPAudioInputConnectorMetaData : VWPInputConnectorMetaData
    {
        /// <summary>
        /// Adds audio entries on top of the connector-level Number and Status.
        /// </summary>
        public override void OnBuild()
        {
            base.OnBuild();
            // All three audio entries use plain ReadWrite.
            this["AudioEnable"].Access.ReadWrite();
            this["AudioLevel"].Access.ReadWrite();
            this["AudioMute"].Access.ReadWrite();
        }
    }

    /// <summary>
    /// <para>
    /// <b>Changes</b>
    ///     <list type="bullet">
    ///         <item> Release 40.4          May 2015. Tile_X and Y changed from Native because of possible value change.
    ///                      Native Names changed to this version for synchonisation to prevent Source Linking being changed then when it syncronises overwrites differently.
    ///                      Problem in 4.0.7 because it will fail to create source linking tile
    ///         </item>
    ///          <item> Release 40.1          Nov 2014. NEW</item>
    ///     </list>
    /// </para>
    /// </summary>
    public class VWPVideoInputConnectorMetaData : VWPInputConnectorMetaData
    {
        /// <summary>
        /// Video input metadata does not derive from the audio input class. That is why the audio
        /// entries are listed again further down.
        /// </summary>
        public override void OnBuild()
        {
            // Base build first, so Number and Status are configured before the video entries.
            base.OnBuild();
            // Both resolution entries use the device-read, full-sync and XML chain.
            this["Set_Resolution"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
            this["Measured_Resolution"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
            this["EDID_Filename"].Access.ReadWrite();
            this["Brightness"].Access.ReadWrite();
            this["Contrast"].Access.ReadWrite();
            this["ColourScale"].Access.ReadWrite();
            this["OnSrcLossColour"].Access.ReadWrite();
            this["PreviewVideoType"].Access.ReadWrite();
            this["Dither"].Access.ReadWrite();
            this["TPG"].Access.ReadWrite();
            this["LeftCrop"].Access.ReadWrite();
            this["RightCrop"].Access.ReadWrite();
            this["TopCrop"].Access.ReadWrite();
            this["BottomCrop"].Access.ReadWrite();
            // CanFramelockTo is the only entry in this method with device read calls and no XML or
            // write call.
            this["CanFramelockTo"].Access.DeviceRead().DeviceReadOnFullSync();
            this["Equipment"].Access.ReadWrite();
            // These repeat the names used by VWPAudioInputConnectorMetaData because this class
            // inherits only from VWPInputConnectorMetaData.
            this["AudioEnable"].Access.ReadWrite();
            this["AudioLevel"].Access.ReadWrite();
            this["AudioMute"].Access.ReadWrite();

            // Tile_X and Tile_Y take IfSourceLinkingSupported as a method group. That predicate
            // decides from the connector object, so its outcome can differ between connectors
            // sharing this metadata.
            this["Tile_X"].Access.ConditionalReadWrite(IfSourceLinkingSupported);
            this["Tile_Y"].Access.ConditionalReadWrite(IfSourceLinkingSupported);
        }

  
        /// <summary>
        /// Returns true only when obj is a VideoInputConnector with Number 1 whose Card, cast to
        /// InputCard, reports SupportsSourceLinking. pValue is not read. Example: connector Number
        /// 2 gives false whatever the card. A non-VideoInputConnector obj gives false at the null
        /// check, before Card is touched.
        /// </summary>
        protected bool IfSourceLinkingSupported(object obj, object pValue)
        {
            var conn = obj as VideoInputConnector;
            return conn != null && conn.Number == 1 && ((conn.Card as InputCard).SupportsSourceLinking);
        }
    }

    /// <summary>
    /// <para>
    /// <b>Changes</b>
    ///     <list type="bullet">
    ///         <item> Release 40.1          Nov 2014. NEW</item>
    ///     </list>
    /// </para>
    /// </summary>
    public class HDCPVWPVideoInputConnectorMetaData : VWPVideoInputConnectorMetaData
    {
        /// <summary>
        /// Shared by the DVIU, HDBaseT, HDMI2K and HDMI4K inputs. It runs after the whole video
        /// input list.
        /// </summary>
        public override void OnBuild()
        {
            base.OnBuild();
            // HDCP_Enabled is ReadWrite. HDCP_Required gets device-read calls with no XML.
            // HDCP_Status gets XML only.
            this["HDCP_Enabled"].Access.ReadWrite();
            this["HDCP_Required"].Access.DeviceRead().DeviceReadOnFullSync();
            this["HDCP_Status"].Access.XmlReadWrite();
        }
    }

    /// <summary>
    /// <para>
    /// <b>Changes</b>
    ///     <list type="bullet">
    ///         <item> Release 40.1          Nov 2014. NEW</item>
    ///     </list>
    /// </para>
    /// </summary>
    public class VWPDVIUInputConnectorMetaData : HDCPVWPVideoInputConnectorMetaData
    {
        /// <summary>
        /// DVIU inputs are the only ones to add TypeChoice.
        /// </summary>
        public override void OnBuild()
        {
            base.OnBuild();
            // HDMI here keeps the XmlReadWrite step, as in the HDBaseT and HDMI4K inputs.
            this["HDMI"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
            this["TypeChoice"].Access.ReadWrite();
            // The AnH_Offset and AnV_Offset pair is shared with the HDBaseT and HDMI4K inputs but
            // not HDMI2K.
            this["AnH_Offset"].Access.ReadWrite();
            this["AnV_Offset"].Access.ReadWrite();
        }
    }

    /// <summary>
    /// <para>
    /// <b>Changes</b>
    ///     <list type="bullet">
    ///         <item> Release 40.1          Nov 2014. NEW</item>
    ///     </list>
    /// </para>
    /// </summary>
    public class VWPHDBaseTInputConnectorMetaData : HDCPVWPVideoInputConnectorMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();
            this["HDMI"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
            // ReachMode is also configured for HDBaseT outputs.
            this["ReachMode"].Access.ReadWrite();
            this["AnH_Offset"].Access.ReadWrite();
            this["AnV_Offset"].Access.ReadWrite();
        }
    }

    /// <summary>
    /// <para>
    /// <b>Changes</b>
    ///     <list type="bullet">
    ///         <item> Release 40.1          Nov 2014. NEW</item>
    ///     </list>
    /// </para>
    /// </summary>
    public class VWPHDMI2KInputConnectorMetaData : HDCPVWPVideoInputConnectorMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();
            // HDMI2K's HDMI entry stops at DeviceReadOnFullSync with no XmlReadWrite, unlike the
            // other HDCP inputs. It also adds no offset entries.
            this["HDMI"].Access.DeviceRead().DeviceReadOnFullSync();
        }
    }

    /// <summary>
    /// <para>
    /// <b>Changes</b>
    ///     <list type="bullet">
    ///         <item> Release 40.1          Nov 2014. NEW</item>
    ///     </list>
    /// </para>
    /// </summary>
    public class VWPHDMI4KInputConnectorMetaData : HDCPVWPVideoInputConnectorMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();
            // Same HDMI chain as DVIU and HDBaseT, plus the two offsets, but no TypeChoice or
            // ReachMode.
            this["HDMI"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
            this["AnH_Offset"].Access.ReadWrite();
            this["AnV_Offset"].Access.ReadWrite();
        }
    }

    /// <summary>
    /// <para>
    /// <b>Changes</b>
    ///     <list type="bullet">
    ///         <item> Release 40.1          Nov 2014. NEW</item>
    ///     </list>
    /// </para>
    /// </summary>
    public class VWPMedia4KInputConnectorMetaData : VWPVideoInputConnectorMetaData
    {
    }

    /// <summary>
    /// <para>
    /// <b>Changes</b>
    ///     <list type="bullet">
    ///         <item> Release 40.1          Nov 2014. NEW</item>
    ///     </list>
    /// </para>
    /// </summary>
    public class VWPSDIInputConnectorMetaData : VWPVideoInputConnectorMetaData
    {
    }

    /// <summary>
    /// <para>
    /// <b>Changes</b>
    ///     <list type="bullet">
    ///         <item> Release 40.1          Nov 2014. NEW</item>
    ///     </list>
    /// </para>
    /// </summary>
    public class VWPSPDIFInputConnectorMetaData : VWPAudioInputConnectorMetaData
    {
    }

    /// <summary>
    /// <para>
    /// <b>Changes</b>
    ///     <list type="bullet">
    ///         <item> Release 40.1          Nov 2014. NEW</item>
    ///     </list>
    /// </para>
    /// </summary>
    public class VWPOutputConnectorMetaData : VWPConnectorMetaData
    {
    }

    /// <summary>
    /// <para>
    /// <b>Changes</b>
    ///     <list type="bullet">
    ///         <item> Release 40.1          Nov 2014. NEW</item>
    ///     </list>
    /// </para>
    /// </summary>
    public class HDCPVWPVideoOutputConnectorMetaData : VWPVideoOutputConnectorMetaData
    {
        /// <summary>
        /// The base is VWPVideoOutputConnectorMetaData, so its full list, including the
        /// IfNotCloned-guarded entries, is built before these. None of the three HDCP entries is
        /// guarded.
        /// </summary>
        public override void OnBuild()
        {
            base.OnBuild();
            // HDCP_Active gets the device-read, full-sync and XML chain. HDCP_Status is XML only,
            // as on HDCP inputs.
            this["HDCP_Active"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
            this["HDCP_Downstream"].Access.ReadWrite();
            this["HDCP_Status"].Access.XmlReadWrite();
        }
    }

    /// <summary>
    /// <para>
    /// <b>Changes</b>
    ///     <list type="bullet">
    ///         <item> Release 40.1          Nov 2014. NEW</item>
    ///     </list>
    /// </para>
    /// </summary>
    public class VWPAudioOutputConnectortMetaData : VWPOutputConnectorMetaData
    {
        /// <summary>
        /// Audio outputs get three unguarded ReadWrite entries. AudioFollowWindow is also
        /// configured on the canvas.
        /// </summary>
        public override void OnBuild()
        {
            base.OnBuild();
            this["AudioEnable"].Access.ReadWrite();
            this["AudioMute"].Access.ReadWrite();
            this["AudioFollowWindow"].Access.ReadWrite();
        }
    }

    /// <summary>
    /// <para>
    /// <b>Changes</b>
    ///     <list type="bullet">
    ///         <item> Release 40.1          Nov 2014. NEW</item>
    ///     </list>
    /// </para>
    /// </summary>
    public class VWPVideoOutputConnectorMetaData : VWPOutputConnectorMetaData
    {
        /// <summary>
        /// Most entries here chain DeviceConditionalWrite(IfNotCloned) after their access call,
        /// tying device writes to the connector's IsClonedTo value.
        /// </summary>
        public override void OnBuild()
        {
            base.OnBuild();
            // HasPositionError gets XmlWrite only, with no read or device call.
            this["HasPositionError"].Access.XmlWrite();
            // With IsClonedTo true, IfNotCloned returns false for ColourScale and for every other
            // guarded entry below.
            this["ColourScale"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["Resolution"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            // Width and Height are device-read and XML-kept, with no write or guard.
            this["Width"].Access.DeviceRead().XmlReadWrite();
            this["Height"].Access.DeviceRead().XmlReadWrite();
            // Layout is device-write only, like Canvas on layouts and windows, but here it is also
            // guarded by IfNotCloned.
            this["Layout"].Access.DeviceWrite().DeviceConditionalWrite(IfNotCloned);
            this["WidthInLayout"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["HeightInLayout"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["LayoutXCentre"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["LayoutYCentre"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["RotateOutDeg"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["CutToBlack"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            // GenlockSource, FramelockSource and FramelockEnable use DeviceReadWrite rather than
            // ReadWrite, and all three are guarded.
            this["GenlockSource"].Access.DeviceReadWrite().DeviceConditionalWrite(IfNotCloned);
            // Genlock gets device-read calls only and no guard.
            this["Genlock"].Access.DeviceRead().DeviceReadOnFullSync();
            this["FramelockSource"].Access.DeviceReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["FramelockEnable"].Access.DeviceReadWrite().DeviceConditionalWrite(IfNotCloned);
            // FramelockStatus combines device-read calls with a guarded conditional write.
            this["FramelockStatus"].Access.DeviceRead().DeviceReadOnFullSync().DeviceConditionalWrite(IfNotCloned);
            // LockStatus, LockSource and LockMode are XML only, with no device access call.
            this["LockStatus"].Access.XmlReadWrite();
            this["LockSource"].Access.XmlReadWrite();
            this["LockMode"].Access.XmlReadWrite();
            this["DisplayType"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["AnalogType"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned); 
            this["EdgeBlend_Mode"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["OuterGrid"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["InnerGrid"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["LeftEBPos"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["RightEBPos"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["TopEBPos"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["BottomEBPos"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["LeftOverlap"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["RightOverlap"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["TopOverlap"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["BottomOverlap"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["Centre_BB"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["Left_BB"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["Right_BB"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["Top_BB"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["Bottom_BB"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["GammaRed"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["GammaGreen"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["GammaBlue"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["SCurve"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            // Equipment and AudioEnable are left unguarded, while AudioMute at the end is guarded.
            this["Equipment"].Access.ReadWrite();
            this["PhysicalBezelTop"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["PhysicalBezelBottom"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["PhysicalBezelLeft"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["PhysicalBezelRight"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
            this["AudioEnable"].Access.ReadWrite();
            this["AudioMute"].Access.ReadWrite().DeviceConditionalWrite(IfNotCloned);
        }

        /// <summary>
        /// True only for a VideoOutputConnector whose Number is 1. Any other object or number gives
        /// false, and pValue is not read.
        /// </summary>
        protected bool IfOut1(object obj, object pValue)
        {
            var conn = obj as VideoOutputConnector;
            return conn != null && conn.Number==1;
        }

        /// <summary>
        /// Casts Card to OutputCard and returns SupportsCloningToSecondOutput. A null or
        /// non-VideoOutputConnector obj short-circuits to false before Card is read.
        /// </summary>
        protected bool IfClonningSupported(object obj, object pValue)
        {
            var conn = obj as VideoOutputConnector;
            return conn != null && (conn.Card as OutputCard).SupportsCloningToSecondOutput;
        }

        /// <summary>
        /// Returns !IsClonedTo for a VideoOutputConnector. IsClonedTo true gives false, and any
        /// other object, including null, also gives false. pValue is not read.
        /// </summary>
        protected bool IfNotCloned(object obj, object pValue)
        {
            var conn = obj as VideoOutputConnector;
            return conn != null && !conn.IsClonedTo;
        }
    }

    /// <summary>
    /// <para>
    /// <b>Changes</b>
    ///     <list type="bullet">
    ///         <item> Release 40.1          Nov 2014. NEW</item>
    ///     </list>
    /// </para>
    /// </summary>
    public class VWPDVIIOutputConnectorMetaData : HDCPVWPVideoOutputConnectorMetaData
    {
        /// <summary>
        /// DVII outputs add only HDMI on top of the video output and HDCP entries.
        /// </summary>
        public override void OnBuild()
        {
            base.OnBuild();
            // Same chain as the DVIU and HDBaseT outputs' HDMI entry.
            this["HDMI"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
        }
    }

    /// <summary>
    /// <para>
    /// <b>Changes</b>
    ///     <list type="bullet">
    ///         <item> Release 40.1          Nov 2014. NEW</item>
    ///     </list>
    /// </para>
    /// </summary>
    public class VWPDVIUOutputConnectorMetaData : HDCPVWPVideoOutputConnectorMetaData
    {
        /// <summary>
        /// Configures the same HDMI entry as DVII outputs and nothing else of its own.
        /// </summary>
        public override void OnBuild()
        {
            base.OnBuild();
            this["HDMI"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
        }
    }

    /// <summary>
    /// <para>
    /// <b>Changes</b>
    ///     <list type="bullet">
    ///         <item> Release 40.1          Nov 2014. NEW</item>
    ///     </list>
    /// </para>
    /// </summary>
    public class VWPHDBaseTOutputConnectorMetaData : HDCPVWPVideoOutputConnectorMetaData
    {
        /// <summary>
        /// HDBaseT outputs add ReachMode before HDMI. Both come after the whole video output and
        /// HDCP lists.
        /// </summary>
        public override void OnBuild()
        {
            base.OnBuild();
            this["ReachMode"].Access.ReadWrite();
            this["HDMI"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
        }
    }
}
