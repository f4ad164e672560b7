using Panther.Core.Helpers;

namespace Panther.Core.Model
{
    /// <summary>
    /// Enumertion to define the Output edge blend mode
    /// </summary>
    /// <remarks>
    /// NB Above constants uses by Java API. DO NOT ALTER.
    /// </remarks>
    public enum EdgeBlend_Mode
    {
        /// <summary>
        /// Members are numbered from 0 in the order listed, so do not reorder them.
        /// </summary>
        Off,
        Normal,
        Projector
    }
}
