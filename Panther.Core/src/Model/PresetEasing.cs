/*
 * On/Off switch in which On is zero, so an unset value reads On.
 */
namespace Panther.Core.Model
{
    public enum PresetEasing
    {
        On,
        Off
    }
}
