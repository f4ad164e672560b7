/*
 * Output clone switch; Off is the zero default value.
 */
using Panther.Core.Helpers;

namespace Panther.Core.Model
{
    public enum CloneOutput
    {
        Off,
        On
    }
}
