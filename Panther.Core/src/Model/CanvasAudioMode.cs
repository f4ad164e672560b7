/*
 * Canvas audio choice: follow the window, or take it from the source.
 */
using Panther.Core.Helpers;

namespace Panther.Core.Model
{
    public enum CanvasAudioMode
    {
        FollowWindow,
        FromSource
    }
}
