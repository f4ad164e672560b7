/*
 * Timing formula contract that produces a Resolution through ToModeline.
 */
using Panther.Core.Model;

namespace Panther.Core.ViewModels
{
    public interface ITimingFormula
    {
        Resolution ToModeline();
    }
}
