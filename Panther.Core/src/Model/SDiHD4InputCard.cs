/*
 * Models a four-input card. The constructor stamps the card type and builds a set of accepted
 * timing names from the HD SDI resolution list. Create binds the card to a configuration and slot
 * and adds four HDSDIInputConnector instances, each defaulting to 1280x720p60.
 */
using Panther.Core.Devices;
using System.Collections.Generic;

namespace Panther.Core.Model
{
    [CardType(CardTypeID)]
    public class SDIHD4InputCard : InputCard, IVWP1S20SupportCard, IVWP1S6SupportCard, IVWP1S4SupportCard, IMWPSupportCard
    {
        public const string CardTypeID = "SDI_HD 4-IN";
        /// <summary>
        /// Accepted timing names, built once in the constructor and only read afterwards.
        /// </summary>
        private readonly HashSet<string> _validResolutions = new();

        public SDIHD4InputCard()
        {
            SetValue(CardTypeID, nameof(CardType));
            CreateSupportedResolutionList();
        }

        public void Create(DeviceConfiguration configuration, Slot slot)
        {
            Configuration = configuration;
            Slot = slot;
            // Each connector is built separately through the configuration's model builder, so the
            // four are distinct objects; Configuration must already be set.
            InputConnectors.Add((InputConnector)Configuration.ModelBuilder.Create<HDSDIInputConnector>(new { configuration = Configuration }));
            InputConnectors.Add((InputConnector)Configuration.ModelBuilder.Create<HDSDIInputConnector>(new { configuration = Configuration }));
            InputConnectors.Add((InputConnector)Configuration.ModelBuilder.Create<HDSDIInputConnector>(new { configuration = Configuration }));
            InputConnectors.Add((InputConnector)Configuration.ModelBuilder.Create<HDSDIInputConnector>(new { configuration = Configuration }));
        }

        public override bool IsSupportedResolution(Resolution r)
        {
            // Custom timings always fail. A standard timing passes only by exact name match, so a
            // name absent from the HD list is refused even if its numbers look valid.
            return !r.IsCustom && _validResolutions.Contains(r.Name);
        }

        private void CreateSupportedResolutionList()
        {
            // Uses ToHD where the two-input 3G card uses ToThreeG, so the two cards accept
            // different name sets.
            _validResolutions.UnionWith(SDIResolutions.CreateResolutions(SDITransmissionRate.ToHD));
        }
    }
}
