/*
 * Region switch state; storyboard setup counts On regions against the number of inputs.
 */
namespace Panther.Core.Model
{
    public enum RegionStatus
    {
        Off,
        On,
    }
}
