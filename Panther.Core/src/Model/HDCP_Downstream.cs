using Panther.Core.Helpers;

namespace Panther.Core.Model
{
    /// <summary>
    /// Downstream HDCP policy: hold on, keep off, or follow sources.
    /// </summary>
    public enum HDCP_Downstream
    {
        HoldOn,
        KeepOff,
        FollowSources
    }
}
