using System;
using System.Threading.Tasks;
using Panther.Core.Devices.Controllers;

namespace Panther.Core.Devices.Scoping
{
    /// <summary>
    /// Runs an action between the device's StartBatch and EndBatch, so the unit takes what the
    /// action sends as one batch; the batch is closed even when the action throws.
    /// </summary>
    public class DeviceBatchChanges
    {
        public DeviceController Device { get; private set; }

        public DeviceBatchChanges(DeviceController device)
        {
            Device = device;
        }

        public async Task Batch(Func<Task> action)
        {
            var systemController = Device.Controllers.Get<ISystemController>();
            await systemController.StartBatchAsync();
            try
            {
                await action();
            }
            finally
            {
                await systemController.EndBatchAsync();
            }
        }
    }
}
