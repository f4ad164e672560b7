/*
 * Builds a new Encoder100 model from a unit snapshot, filling its identity, accessibility,
 * information and settings through Encoder100Helper.
 */
using Garvevik.Types;
using Panther.Core.Model;
using Panther.Core.Providers;
using SV2Client;

namespace Panther.Streaming.Core
{
    public class Encoder100ModelFactory
    {
        /// <summary>
        /// Builds a new model from a snapshot. Operation.OriginalValue fills the model without sending
        /// anything back to the device.
        /// </summary>
        public Encoder100 Create(UnitSnapshot unitSnapshot)
        {
            var context = unitSnapshot.Context as ContextData;
            var encoder = ObjectCreator.Create<Encoder100>();
            var encoderInfo = context.Info as EncoderInfoData;
            var encoderSettings = context.Settings as EncoderSettingsData;

            // The name starts as the unit's Uuid; UpdateSettings below may then replace it with
            // the settings' FriendlyName.
            encoder.SetValue(unitSnapshot.Uuid, "Name", Operation.OriginalValue, true, true);
            encoder.SetValue(unitSnapshot.IsPresent && unitSnapshot.Responsiveness == UnitResponsiveness.Responsive, "IsAccessible", Operation.OriginalValue, true, true);

            // Statistics are not read here. Of the code shown, only UpdateEncoder fills the rate
            // properties.
            Encoder100Helper.UpdateInformation(encoder, encoderInfo, Operation.OriginalValue);
            Encoder100Helper.UpdateSettings(encoder, encoderSettings, Operation.OriginalValue);

            return encoder;
        }
    }
}
