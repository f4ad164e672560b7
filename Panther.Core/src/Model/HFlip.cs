namespace Panther.Core.Model
{
    /// <summary>
    /// Enumeration to define the canvas horizontal flip.
    /// </summary>
    public enum HFlip
    {
        /// <summary>
        /// Off is 0, so the default value means no flip.
        /// </summary>
        Off,
        On
    }
}
