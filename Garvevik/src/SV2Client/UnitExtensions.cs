using System.Collections.Generic;
using System.Linq;
using Garvevik.Types;

namespace SV2Client
{
    public static class UnitExtensions
    {
        /// <summary>
        /// A full copy through the serializer; the subtype (EncoderSettingsData) is kept.
        /// </summary>
        public static DeviceSettingsData DeepClone(this DeviceSettingsData settings)
        {
            return (DeviceSettingsData)UnitConnection.Model.DeepClone(settings);
        }

        /// <summary>
        /// True when the unit answered with results and every one of them is a success.
        /// </summary>
        public static bool IsCompleteSuccess(this IEnumerable<Result> results)
        {
            return results != null && results.All(r => r != null && r.IsSuccess);
        }
    }
}
