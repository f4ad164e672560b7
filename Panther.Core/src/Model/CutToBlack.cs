/*
 * Cut-to-black switch; Off is the zero default value.
 */
namespace Panther.Core.Model
{
    public enum CutToBlack
    {
        Off,
        On
    }
}
