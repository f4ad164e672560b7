/*
 * Switches the configuration's Operation to BaseValue for the duration of a using block and
 * restores the earlier operation on dispose. The earlier value is captured in the constructor. If
 * it was already BaseValue, nothing changes in either direction.
 */
using System;
using MvvmCross;
using Panther.Core.Model;

namespace Panther.Core.Devices.Scoping
{
    public class UpdateConfigurationBaseValues : IDisposable
    {
        public DeviceConfiguration Configuration { get; private set; }
        public Operation CurrentOperation { get; private set; }

        public UpdateConfigurationBaseValues(DeviceConfiguration configuration)
        {
            Configuration = configuration;
            CurrentOperation = Configuration.Operation;
            if (Configuration.Operation != Operation.BaseValue)
            {
                MvxOldLog.TaggedTrace("rev",$"UpdateBaseValues SUPPENDED was {CurrentOperation}");
                Configuration.Operation = Operation.BaseValue;
            }
        }

        public void Dispose()
        {
            // Restores even when code inside the block set Operation to some other value, so the
            // captured operation always wins on dispose.
            if (Configuration.Operation != CurrentOperation)
            {
                MvxOldLog.TaggedTrace("rev",$"UpdateBaseValues RESTORED from {Configuration.Operation} to {CurrentOperation}");
                Configuration.Operation = CurrentOperation;
            }
        }
    }
}
