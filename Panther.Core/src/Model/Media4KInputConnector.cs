/*
 * HDCP video input for media player cards that owns an ActiveQueue and an AvipLabel. Create must
 * run before use: it sets Configuration, builds both objects through the model builder, and gives
 * the queue the resolution named by DefaultResolution. AcceptChanges, OnDeserialise, OnSerialise
 * and IsConnected all dereference these objects, and OnClosed sets them back to null. Connector 1
 * exposes every base resolution; other connectors expose only 1920x1080p60.
 */
using Panther.Core.Model.Playlists;
using System.Collections.Generic;
using System.Linq;
using Panther.Core.Devices;
using System.Xml.Linq;

namespace Panther.Core.Model
{
    /// <summary>
    /// A HDMIInputConnector modified for Media4K cards.
    /// 
    /// Configured as an "Opaque Input" with alternate Resolution limits.
    /// Also contains ActiveQueue.
    /// </summary>
    public class Media4KInputConnector : HDCPVideoInputConnector
    {
        public Media4KInputConnector() : base()
        {
        }
        public override void Create(DeviceConfiguration configuration)
        {
            this.Configuration = configuration;

            // An anonymous object passes the configuration and this connector to the builder as
            // named values.
            ActiveQueue = configuration.ModelBuilder.Create<ActiveQueue>(new { configuration, connector = this });
            AvipLabel = configuration.ModelBuilder.Create<AvipLabel>(new { configuration, connector = this } );

            var resolution = Configuration.Resources.Resolutions.FirstOrDefault(r => r.Name == DefaultResolution);
            // If no resource resolution has the default name, the queue gets NullResolution rather
            // than null.
            ActiveQueue.Resolution = resolution ?? Resolution.NullResolution;
        }
        protected override void OnClosed()
        {
            ActiveQueue = null;
            AvipLabel = null;

            base.OnClosed();
        }

        public override void AcceptChanges()
        {
            // The connector's own changes are accepted first, then those of the queue and the
            // label.
            base.AcceptChanges();

            ActiveQueue.AcceptChanges();
            AvipLabel.AcceptChanges();
        }

        // HDMI 4K 16:9 - ITU BT.601, 709, RGB 709
        public override ColourScale[] SupportedColourScales { get { return new ColourScale[]
        {
            ColourScale.Auto,
            ColourScale.SDR_YCCL_601,
            ColourScale.SDR_YCCL_709,
            ColourScale.SDR_RGBL_709,
        }; } }

        public override IEnumerable<Resolution> Resolutions
        {
            get
            {
                // Example: connector 1 returns the full base list; connector 2 returns only
                // entries named 1920x1080p60, which may be none.
                if (Number == 1)    // Advanced 4K
                    return base.Resolutions;

                return base.Resolutions.Where(n => n.Name == "1920x1080p60"); // HD
            }
            set
            {
                // Assignments pass through unfiltered; the connector-number filter applies only on
                // read.
                base.Resolutions = value;
            }
        }

        public override string DefaultEquipmentName
        {
            get
            {
                // 4K means connector 1, or any connector on a Media4KInputCard in Sync_1x8 mode;
                // otherwise the base name is used.
                if (!Is4K)
                    return base.DefaultEquipmentName;

                return "Default 4K 16:9 Source";
            }
        }
        bool Is4K
        {
            get { return Number == 1 || ((Card as Media4KInputCard)?.OperatingMode == MediaInputCardOperatingMode.Sync_1x8); }
        }

        public ActiveQueue ActiveQueue { get; private set; }
        public AvipLabel AvipLabel { get; private set; }

        /// <summary>
        /// Load the Media4k.ActiveQueue section from the XML file
        /// </summary>
        public override void OnDeserialise(XElement node, ISerializeManager manager, params object[] parameters)
        {
            // The base reads the connector's own data first. The ActiveQueue and Label child
            // elements are passed on only when present, so a missing section leaves that object as
            // it was.
            base.OnDeserialise(node, manager, parameters);

            if (node.Element("ActiveQueue") != null)
                ActiveQueue.OnDeserialise(node.Element("ActiveQueue"), manager, parameters);

            if (node.Element("Label") != null)
                AvipLabel.OnDeserialise(node.Element("Label"), manager, parameters);
        }

        /// <summary>
        /// whether the output is fully connected and good to display (no DetectionDelay)
        /// </summary>
        public override bool IsConnected
        {
            // Connection follows the queue's player status: any status other than Idle counts as
            // connected.
            get { return ActiveQueue.Status != PlayerStatus.Idle; }
        }

        /// <summary>
        /// Add the Media4k.ActiveQueue section to the Device.Model.Connector.Output.HDMI4K.InputCard node.
        /// </summary>
        public override void OnSerialise(XElement node, ISerializeManager manager)
        {
            base.OnSerialise(node, manager);

            // The queue and label sections are written only in ChangesOnly synchronisation; in
            // other modes only the connector's own data is written.
            if (manager.SynchronizationMode == SynchronizationMode.ChangesOnly)
            {
                ActiveQueue.OnSerialise(node, manager);
                AvipLabel.OnSerialise(node, manager);
            }
        }
    }
}
