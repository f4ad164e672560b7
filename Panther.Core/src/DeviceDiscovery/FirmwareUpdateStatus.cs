/*
 * Firmware update stages, with NotUpdating as the zero default value.
 */
namespace Panther.Core.DeviceDiscovery;

public enum FirmwareUpdateStatus
{
    NotUpdating,
    AwaitingLossOfPresence,
    AwaitingReturnOfPresence
}
