namespace Panther.Core.Model
{
    using Panther.Core.Devices;
    using Panther.Core.Devices.CustomTypeConverters;
    using System.Xml.Serialization;

    public class AvipEthernetSettings : EthernetSettingsBase
    {
        /// <summary>
        /// Creates the specified card.
        /// </summary>
        /// <param name="card">The card.</param>
        public void Create(Card card)
        {
            Card = card;
            Configuration = Card.Configuration;
            // The DHCP settings object comes from the configuration's model builder, so Create has
            // to run before AcceptChanges or FullName are used.
            AvipDhcpSettings = Configuration.ModelBuilder.Create<AvipEthernetDhcpSettings>()!;
        }

        protected override void OnClosed()
        {
            // References are cleared on close; FullName dereferences Card and would then throw.
            Card = null;
            AvipDhcpSettings = null;

            base.OnClosed();
        }

        [XmlIgnore]
        public Card? Card { get; set; }

        [XmlIgnore]
        public override string FullName
        {
            // The name is built from the card's name, so the empty setter ignores assigned names,
            // including any from deserialisation.
            get => Card!.FullName + ".Networking";
            set { }
        }

        public AvipNetworkMode Mode
        {
            get => (AvipNetworkMode)GetValue(nameof(Mode))!;
            set => SetValueNoTrackUndo(value, nameof(Mode));
        }

        [XmlIgnore]
        public AvipEthernetDhcpSettings AvipDhcpSettings { get; set; } = null!;

        /// <summary>
        /// Gets or sets the primary IP_DNS server address.
        /// </summary>
        /// <value>
        /// The address.
        /// </value>
        [PropertyTypeConverter(typeof(IP4ToStringPropertyConverter))]
        public string IP_DNS1
        {
            get => (string)GetValue(nameof(IP_DNS1))!;
            set => SetValueNoTrackUndo(value, nameof(IP_DNS1));
        }

        /// <summary>
        /// Gets or sets the secondary IP_DNS server address.
        /// </summary>
        /// <value>
        /// The address.
        /// </value>
        [PropertyTypeConverter(typeof(IP4ToStringPropertyConverter))]
        public string IP_DNS2
        {
            get => (string)GetValue(nameof(IP_DNS2))!;
            set => SetValueNoTrackUndo(value, nameof(IP_DNS2));
        }

        [XmlIgnore]
        public int LinkSpeed
        {
            get => (int)GetValue(nameof(LinkSpeed))!;
            set => SetValueNoTrackUndo(value, nameof(LinkSpeed));
        }

        public override void AcceptChanges()
        {
            // Accepting changes here also accepts the nested DHCP settings, which keeps both in
            // step.
            base.AcceptChanges();

            AvipDhcpSettings.AcceptChanges();
        }
    }

    public class AvipEthernetDhcpSettings : DHCPSettingsBase
    {
        public AvipEthernetDhcpSettings()
        {
            FullName = "Networking.DHCP";
        }

        /// <summary>
        /// Gets or sets the primary IP_DNS server address.
        /// </summary>
        /// <value>
        /// The address.
        /// </value>
        [PropertyTypeConverter(typeof(IP4ToStringPropertyConverter))]
        public string IP_DNS1
        {
            get => (string)GetValue(nameof(IP_DNS1))!;
            set => SetValueNoTrackUndo(value, nameof(IP_DNS1));
        }

        /// <summary>
        /// Gets or sets the secondary IP_DNS server address.
        /// </summary>
        /// <value>
        /// The address.
        /// </value>
        [PropertyTypeConverter(typeof(IP4ToStringPropertyConverter))]
        public string IP_DNS2
        {
            get => (string)GetValue(nameof(IP_DNS2))!;
            set => SetValueNoTrackUndo(value, nameof(IP_DNS2));
        }
    }
}
