/*
 * Two play modes; Single is zero, so an unset mode reads Single.
 */
namespace Panther.Core.Model.Playlists
{
    public enum PlayMode
    {
        Single,
        Repeat
    }
}
