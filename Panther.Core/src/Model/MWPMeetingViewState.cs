/*
 * Meeting view states; Lobby is the default and is set on configuration.
 */
namespace Panther.Core.Model
{
    public enum MWPMeetingViewState
    {
        Lobby,
        Preset,
        CustomizePreset,
        PresentThumbnails,
        PresentFullscreen,
    }
}
