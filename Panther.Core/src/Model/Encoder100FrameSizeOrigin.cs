using Panther.Core.Helpers;

namespace Panther.Core.Model
{
    /// <summary>
    /// Frame size choice: use the input frame, or explicit values.
    /// </summary>
    public enum Encoder100FrameSizeOrigin
    {
        UseInputFrame,
        UseExplicit
    }
}
