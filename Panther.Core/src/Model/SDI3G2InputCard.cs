/*
 * Models a two-input card. The constructor stamps the card type and builds a set of accepted
 * timing names from the 3G SDI resolution list. Create binds the card to a configuration and slot
 * and adds two SDIInputConnector instances through the model builder.
 */
using Panther.Core.Devices;
using System.Collections.Generic;

namespace Panther.Core.Model
{
    [CardType(CardTypeID)]
    public class SDI3G2InputCard : InputCard, IVWP1S20SupportCard, IVWP1S6SupportCard, IVWP1S4SupportCard, IMWPSupportCard
    {
        public const string CardTypeID = "SDI_3G 2-IN";
        /// <summary>
        /// Accepted standard timing names; built once per instance and then only read by
        /// IsSupportedResolution.
        /// </summary>
        private readonly HashSet<string> _validResolutions = new();

        public SDI3G2InputCard()
        {
            SetValue(CardTypeID, nameof(CardType));
            CreateSupportedResolutionList();
        }

        public void Create(DeviceConfiguration configuration, Slot slot)
        {
            Configuration = configuration;
            Slot = slot;
            InputConnectors.Add((InputConnector)Configuration.ModelBuilder.Create<SDIInputConnector>(new { configuration = Configuration }));
            InputConnectors.Add((InputConnector)Configuration.ModelBuilder.Create<SDIInputConnector>(new { configuration = Configuration }));
        }

        public override bool IsSupportedResolution(Resolution r)
        {
            // Custom timings are rejected outright; a standard timing passes only if its name is
            // in the set, with no numeric checks.
            return !r.IsCustom && _validResolutions.Contains(r.Name);
        }

        private void CreateSupportedResolutionList()
        {
            // UnionWith copies every name that CreateResolutions returns for ToThreeG into the
            // set.
            _validResolutions.UnionWith(SDIResolutions.CreateResolutions(SDITransmissionRate.ToThreeG));
        }
    }
}
