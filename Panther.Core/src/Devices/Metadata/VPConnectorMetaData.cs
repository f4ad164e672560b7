/*
 * Builds per-property access rules for input and output connector models and for source-link debug
 * data. The classes form an inheritance chain, and each OnBuild calls base.OnBuild first, so a
 * derived class starts from every rule its ancestors set and then adds to or clears them. For
 * example, the HDMI 4K class clears HDCPRequired after the HDCP class has given it device reads.
 * The tile values and the source-link debug values use predicates, so their rules depend on the
 * card's source-linking support.
 */
namespace Panther.Core.Devices.Metadata
{
    public class VPConnectorMetaData : DeviceModelMetaData
    {
        public override void OnBuild ()
        {
            // Number is only saved and loaded as XML. Status is read from the device, also on full
            // sync, and kept in XML, but has no device write rule.
            base.OnBuild ();
            this["Number"].Access.XmlReadWrite ();
            this["Status"].Access.DeviceRead ().DeviceReadOnFullSync ().XmlReadWrite ();
        }
    }

    public class VPInputConnectorMetaData : VPConnectorMetaData
    {
    }

    public class VPAudioInputConnectorMetaData : VPInputConnectorMetaData
    {
        public override void OnBuild ()
        {
            base.OnBuild ();
            this["AudioEnable"].Access.ReadWrite ();
            this["AudioLevel"].Access.ReadWrite ();
            this["AudioMute"].Access.ReadWrite ();
        }
    }

    public class VPInputMapMetaData : DeviceModelMetaData
    {
        public override void OnBuild ()
        {
            base.OnBuild ();
            this["MapColor"].Access.ReadWrite ();
            this["MapX"].Access.ReadWrite ();
            this["MapY"].Access.ReadWrite ();
            this["MapWidth"].Access.ReadWrite ();
            this["MapHeight"].Access.ReadWrite ();
        }
    }

    public class VPVideoInputConnectorMetaData : VPInputConnectorMetaData
    {
        public override void OnBuild ()
        {
            base.OnBuild ();
            // Resolution, colour range and sampling values are read from the device, also on full
            // sync, and kept in XML, with no device write rule.
            this["SetResolution"].Access.DeviceRead ().DeviceReadOnFullSync ().XmlReadWrite ();
            this["MeasuredResolution"].Access.DeviceRead ().DeviceReadOnFullSync ().XmlReadWrite ();
            this["EDIDFilename"].Access.ReadWrite ();
            this["Brightness"].Access.ReadWrite ();
            this["Contrast"].Access.ReadWrite ();
            this["ColourScale"].Access.ReadWrite ();
            this["ColourRangeActive"].Access.DeviceRead ().DeviceReadOnFullSync ().XmlReadWrite ();
            this["ColourSampling"].Access.DeviceRead ().DeviceReadOnFullSync ().XmlReadWrite ();
            this["OnSrcLossColour"].Access.ReadWrite ();
            this["PreviewVideoType"].Access.ReadWrite ();
            this["Dither"].Access.ReadWrite ();
            this["TPG"].Access.ReadWrite ();
            // CanFramelockTo has no XML rules, so it is read from the device but not saved.
            this["CanFramelockTo"].Access.DeviceRead ().DeviceReadOnFullSync ();
            this["Equipment"].Access.ReadWrite ();
            this["AudioEnable"].Access.ReadWrite ();
            this["AudioLevel"].Access.ReadWrite ();
            this["AudioMute"].Access.ReadWrite ();
            this["CutToBlack"].Access.ReadWrite ();
            // TileX and TileY get device and XML read-write rules that all share the
            // IfSourceLinkingSupported predicate.
            this["TileX"].Access.ConditionalReadWrite (IfSourceLinkingSupported);
            this["TileY"].Access.ConditionalReadWrite (IfSourceLinkingSupported);
        }

        /// <summary>
        /// Returns true only for a VideoInputConnector whose Number is 1 and whose card, taken as
        /// an InputCard, supports source linking; any other object gives false. Connector 2 on a
        /// source-linking card fails at the number check, and connector 1 on a card without the
        /// feature fails at the card check.
        /// </summary>
        protected bool IfSourceLinkingSupported (object obj, object pValue)
        {
            var connector = obj as Core.Model.VideoInputConnector;
            if (connector == null)
                return false;

            if(connector.Number != 1)
            {
                return false;
            }

            if (!(connector.Card as Core.Model.InputCard).SupportsSourceLinking)
            {
                return false;
            }

            return true;
        }
    }

    public class VPHDCPVideoInputConnectorMetaData : VPVideoInputConnectorMetaData
    {
        public override void OnBuild ()
        {
            // Runs the whole video-input setup first, then adds HDCP properties: HDCPRequired is
            // device-read only and HDCPStatus is XML only.
            base.OnBuild ();
            this["HDCPEnabled"].Access.ReadWrite ();
            this["HDCPRequired"].Access.DeviceRead ().DeviceReadOnFullSync ();
            this["HDCPStatus"].Access.XmlReadWrite ();
        }
    }
    public class VPHDMI4KInputConnectorMetaData : VPHDCPVideoInputConnectorMetaData
    {
        public override void OnBuild ()
        {
            base.OnBuild ();
            // Clearing works here only because the base class has already added the HDCPRequired
            // device reads; once they are cleared, this connector has no access rules for that
            // property.
            this["HDCPRequired"].Access.Ignore ();
            this["HDCPVersion"].Access.ReadWrite ();
            // The base gave HDCPStatus XML rules alone, and these calls append device reads and
            // more XML rules to them instead of replacing them.
            this["HDCPStatus"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
            this["HDMI"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();

        }
    }
    public class LegacyHDMI4KInputConnectorMetaData : VPHDCPVideoInputConnectorMetaData
    {
        public override void OnBuild ()
        {
            base.OnBuild ();
            this["HDMI"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();

        }
    }

    public class LegacyHDBaseTInputConnectorMetaData : VPHDCPVideoInputConnectorMetaData
    {
        public override void OnBuild ()
        {
            base.OnBuild ();
            this["HDMI"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
            this["ReachMode"].Access.ReadWrite();
        }
    }

    public class LegacyHDMI2KInputConnectorMetaData : VPHDCPVideoInputConnectorMetaData
    {
        public override void OnBuild ()
        {
            base.OnBuild ();
            // Unlike the other HDMI classes, HDMI here has no XML rules, so it is read from the
            // device but not saved.
            this["HDMI"].Access.DeviceRead().DeviceReadOnFullSync();
        }
    }
    public class LegacyMedia4KInputConnectorMetaData : VPVideoInputConnectorMetaData
    {
    }
    public class LegacySDIInputConnectorMetaData : VPVideoInputConnectorMetaData
    {
    }

    public class VPSPDIFInputConnectorMetaData : VPAudioInputConnectorMetaData
    {
    }

    /// <summary>
    /// Derives from the input class, not the video-input one, so it gets only these three rules on
    /// top of Number and Status.
    /// </summary>
    public class RefLockInputConnectorMetaData : VPInputConnectorMetaData
    {
        public override void OnBuild ()
        {
            base.OnBuild ();
            this["SetResolution"].Access.DeviceRead ().DeviceReadOnFullSync ().XmlReadWrite ();
            this["MeasuredResolution"].Access.DeviceRead ().DeviceReadOnFullSync ().XmlReadWrite ();
            this["CanFramelockTo"].Access.DeviceRead ().DeviceReadOnFullSync ();
        }
    }

    /// <summary>
    /// Derives from ClassMetaData rather than DeviceModelMetaData. Each Sync value gets a
    /// conditional device read, a conditional full-sync read and conditional XML read and write,
    /// all using the predicate below, and no device write.
    /// </summary>
    public class VPSourceLinkDebugMetaData : ClassMetaData
    {
        public override void OnBuild ()
        {
            base.OnBuild ();
            this["SyncStatus"].Access.DeviceConditionalRead(IfSourceLinkingSupported).DeviceConditionalReadOnFullSync(IfSourceLinkingSupported).XmlConditionalReadWrite (IfSourceLinkingSupported);
            this["SyncTotal"].Access.DeviceConditionalRead(IfSourceLinkingSupported).DeviceConditionalReadOnFullSync(IfSourceLinkingSupported).XmlConditionalReadWrite (IfSourceLinkingSupported);
            this["SyncFrames"].Access.DeviceConditionalRead(IfSourceLinkingSupported).DeviceConditionalReadOnFullSync(IfSourceLinkingSupported).XmlConditionalReadWrite (IfSourceLinkingSupported);
            this["SyncOffset"].Access.DeviceConditionalRead(IfSourceLinkingSupported).DeviceConditionalReadOnFullSync(IfSourceLinkingSupported).XmlConditionalReadWrite (IfSourceLinkingSupported);
            this["SyncDrift"].Access.DeviceConditionalRead(IfSourceLinkingSupported).DeviceConditionalReadOnFullSync(IfSourceLinkingSupported).XmlConditionalReadWrite (IfSourceLinkingSupported);
        }

        /// <summary>
        /// Unlike the video-input predicate, this has no connector number check: any
        /// SourceLinkDebug whose video input sits on a card supporting source linking passes, and
        /// any other object returns false.
        /// </summary>
        protected bool IfSourceLinkingSupported (object obj, object pValue)
        {
            var sourceLink = obj as Core.Model.SourceLinkDebug;
            if (sourceLink == null)
                return false;

            if (!(sourceLink.VideoInputConnector.Card as Core.Model.InputCard).SupportsSourceLinking)
            {
                return false;

            }


            return true;
        }
    }
}
