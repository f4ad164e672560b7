namespace Panther.Core.Model
{
    /// <summary>
    /// Enumeration to define audio mute for a connector.
    /// </summary>
    public enum AudioMute
    {
        /// <summary>
        /// Off is 0, so the default value means unmuted.
        /// </summary>
        Off,
        On
    }
}
