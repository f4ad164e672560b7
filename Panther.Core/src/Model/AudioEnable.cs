namespace Panther.Core.Model
{
    /// <summary>
    /// Enumeration to define audio enable for a connector.
    /// </summary>
    public enum AudioEnable
    {
        /// <summary>
        /// On is 0 here, while AudioMute lists Off first; the two orders differ.
        /// </summary>
        On,
        Off
    }
}
