/*
 * Two audio modes; FollowWindow is zero, so an unset mode reads FollowWindow.
 */
namespace Panther.Core.Model
{
    public enum OutputAudioMode
    {
        FollowWindow,
        FromSource
    }
}
