/*
 * Reads the unit's identity with read requests on its System node. GetModelNumber reads only
 * System.ModelNumber. GetSystemInfoAsync reads the whole node and copies four values into a new
 * SystemInfo. Both pass the reply to ThrowOnErrorsOrFaulted before taking values from it.
 */
using System.Threading.Tasks;
using Panther.Core.Messaging.Messages;
using Panther.Core.Model;

namespace Panther.Core.Devices.Controllers
{
    public class IdentifyProductController : ControllerBase, IIdentifyProductController
    {
        public async Task<string> GetModelNumber()
        {
            var message = await MessageProcessor.SendAsync(new ReadMessage { CommandText = "System.ModelNumber" }, true);
            ThrowOnErrorsOrFaulted(message);
            return message.GetValue(nameof(SystemSettings.ModelNumber));
        }

        public async Task<SystemInfo> GetSystemInfoAsync()
        {
            var message = await MessageProcessor.SendAsync(new ReadMessage { CommandText = "System" }, true);
            ThrowOnErrorsOrFaulted(message);
            return new SystemInfo
            {
                SerialNumber = message.GetValue(nameof(SystemInfo.SerialNumber)),
                ModelName = message.GetValue(nameof(SystemInfo.ModelName)),
                ModelNumber = message.GetValue(nameof(SystemInfo.ModelNumber)),
                SoftwareVersion = message.GetValue(nameof(SystemInfo.SoftwareVersion)),
            };
        }
    }
}
