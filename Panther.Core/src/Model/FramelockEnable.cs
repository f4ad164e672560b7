/*
 * Framelock switch; Off is zero and so the default value.
 */
namespace Panther.Core.Model
{
    public enum FramelockEnable
    {
        Off,
        On,
    }
}
