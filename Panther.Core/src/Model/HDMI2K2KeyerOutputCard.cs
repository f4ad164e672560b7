/*
 * Models a two-output keyer card. The constructor stamps the card type and fills a set of accepted
 * standard timing names, and IsSupportedResolution checks requests against that set or, for custom
 * timings, against numeric limits. Create takes only a configuration, adding two
 * HDMI2KOutputConnector instances through its model builder and leaving Slot unassigned.
 * Connectors are added only when Create is called.
 */
using Panther.Core.Devices;
using System.Collections.Generic;

namespace Panther.Core.Model
{
    [CardType(CardTypeID)]
    public class HDMI2K2KeyerOutputCard : OutputCard, IVWP1S20SupportCard, IVWP1S6SupportCard, IVWP1S4SupportCard
    {
        public const string CardTypeID = "HDMI_2K 2-KEY";
        /// <summary>
        /// Names of the standard timings the card accepts. The set is filled once in the
        /// constructor and only read afterwards.
        /// </summary>
        private readonly HashSet<string> _validResolutions = new();

        public HDMI2K2KeyerOutputCard()
        {
            SetValue(CardTypeID, nameof(CardType));
            CreateSupportedResolutionList();
        }
        public void Create(DeviceConfiguration configuration)
        {
            Configuration = configuration;
            OutputConnectors.Add((OutputConnector)Configuration.ModelBuilder.Create<HDMI2KOutputConnector>(new { configuration = Configuration }));
            OutputConnectors.Add((OutputConnector)Configuration.ModelBuilder.Create<HDMI2KOutputConnector>(new { configuration = Configuration }));
        }

        public override bool IsSupportedResolution(Resolution r, OutputConnector output)
        {
            // Custom timings are judged by limits with a lower 148.5 MHz clock cap, so 1920x1080
            // at 148.5 MHz passes and at 150 MHz fails. Standard timings must match a listed name
            // exactly under the set's case-sensitive default comparer, so 1920x1080p60 passes and
            // 2560x1440p60 does not.
            if (r.IsCustom)
                return r.HActive <= 1920 && r.VActive <= 2016 && r.PixelClock <= 148500000;
            else
                return _validResolutions.Contains(r.Name);
        }

        /// <summary>
        /// Entries are matched against Resolution.Name as plain strings, so each must be spelled
        /// exactly as that name is produced.
        /// </summary>
        private void CreateSupportedResolutionList()
        {
            // 720p/1080i/1080p pixel clocks cannot exceed 148.5 MHz
            _validResolutions.Add("720x480i59.94");
            _validResolutions.Add("720x480p59.94");
            _validResolutions.Add("720x576i50");
            _validResolutions.Add("720x576p50");
            _validResolutions.Add("1280x720p23.98");
            _validResolutions.Add("1280x720p24");
            _validResolutions.Add("1280x720p25");
            _validResolutions.Add("1280x720p29.97");
            _validResolutions.Add("1280x720p30");
            _validResolutions.Add("1280x720p50");
            _validResolutions.Add("1280x720p59.94");
            _validResolutions.Add("1280x720p60");
            _validResolutions.Add("1920x1080i50");
            _validResolutions.Add("1920x1080i59.94");
            _validResolutions.Add("1920x1080i60");
            _validResolutions.Add("1920x1080p23.98");
            _validResolutions.Add("1920x1080p24");
            _validResolutions.Add("1920x1080p25");
            _validResolutions.Add("1920x1080p29.97");
            _validResolutions.Add("1920x1080p30");
            _validResolutions.Add("1920x1080p50");
            _validResolutions.Add("1920x1080p59.94");
            _validResolutions.Add("1920x1080p60");
        }
    }
}
