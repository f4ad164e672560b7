/*
 * Card operating modes; Standard is zero, so an unset mode reads Standard.
 */
namespace Panther.Core.Model
{
    public enum MediaInputCardOperatingMode
    {
        Standard,
        Sync_1x8
    }
}
