/*
 * A SimpleModel that also holds an optional device configuration.
 */
using Panther.Core.Devices;
using Panther.Core.MVVM;

namespace Panther.Core.Model
{
    public class SimpleDeviceModel : SimpleModel
    {
        public DeviceConfiguration? Configuration { get; set; }
    }
}
