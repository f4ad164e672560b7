/*
 * Two reduced blanking versions for timing formulas; V1 is the default value.
 */
using Panther.Core.Model;

namespace Panther.Core.TimingFormulas
{
    public enum ReducedBlankingVersions
    {
        V1,
        V2,
    }

}
