/*
 * Models the output synchronisation settings named "Outputs.Sync". The constructor seeds the lock
 * mode, the lock source and the lock status with events switched off. Create attaches the
 * configuration. LockMode and LockSource are set through SetValue, while the reported LockStatus
 * is set with SetValueNoTrackUndo.
 */
using Panther.Core.Devices;
using Panther.Core.Devices.CustomTypeConverters;

namespace Panther.Core.Model
{
    /// <summary>
    /// How the unit's outputs are synchronised: the lock mode, the input locked to (for frame and
    /// reference lock) and the lock status the unit reports.
    /// </summary>
    public class OutputsSync : DeviceModel
    {
        public static readonly string NameFormat = "Outputs.Sync";

        public OutputsSync()
        {
            FullName = NameFormat;

            // Events are off so that seeding the defaults raises no change notifications.
            RaiseEvents = false;
            SetValue(OutputsSyncLockMode.SyncLock, nameof(LockMode), Operation.DefaultValue, true, true);
            // NoInputConnector is cast so that the stored default can be read back through the
            // getter's VideoInputConnector cast.
            SetValue((VideoInputConnector)InputConnector.NoInputConnector, nameof(LockSource), Operation.DefaultValue, true, true);
            SetValue(OutputsSyncLockStatus.Off, nameof(LockStatus), Operation.DefaultValue, true, true);
            RaiseEvents = true;
        }

        public void Create(DeviceConfiguration configuration)
        {
            Configuration = configuration;
        }

        public OutputsSyncLockMode LockMode
        {
            get => (OutputsSyncLockMode)GetValue(nameof(LockMode));
            set => SetValue(value, nameof(LockMode));
        }

        [PropertyTypeConverter(typeof(ReferencedInputTypeConverter))]
        public VideoInputConnector LockSource
        {
            get => (VideoInputConnector)GetValue(nameof(LockSource));
            // A null value is stored as NoInputConnector, so clearing the source gives the same
            // placeholder as the default.
            set => SetValue(value ?? InputConnector.NoInputConnector, nameof(LockSource));
        }

        public OutputsSyncLockStatus LockStatus
        {
            get => (OutputsSyncLockStatus)GetValue(nameof(LockStatus));
            set => SetValueNoTrackUndo(value, nameof(LockStatus));
        }
    }
}
