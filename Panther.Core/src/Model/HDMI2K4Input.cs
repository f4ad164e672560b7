/*
 * Models a four-input HDMI card tagged with its type identifier, which the constructor also stores
 * as the CardType value. Calling Create with a device configuration keeps that configuration and
 * appends four HDMI input connectors built by its model builder.
 */
using Panther.Core.Devices;
using MvvmCross;
namespace Panther.Core.Model
{
    [CardType(CardTypeID)]
    public class HDMI2K4Input : InputCard, IMWPSupportCard
    {
        public const string CardTypeID = "HDMI_2K 4-IN";

        public HDMI2K4Input()
        {
            SetValue(CardTypeID, nameof(CardType));
        }

        #region IMWPCard Supported
        public void Create(DeviceConfiguration configuration)
        {
            // Configuration is assigned first because each connector is built from it. Create does
            // not clear the list, so each call adds four more connectors.
            Configuration = configuration;
            InputConnectors.Add(Configuration.ModelBuilder.Create<HDMI2KInputConnector>(new { Configuration }));
            InputConnectors.Add(Configuration.ModelBuilder.Create<HDMI2KInputConnector>(new { Configuration }));
            InputConnectors.Add(Configuration.ModelBuilder.Create<HDMI2KInputConnector>(new { Configuration }));
            InputConnectors.Add(Configuration.ModelBuilder.Create<HDMI2KInputConnector>(new { Configuration }));

        }
        #endregion
    }
}
