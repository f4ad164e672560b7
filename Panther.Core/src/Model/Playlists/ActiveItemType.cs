/*
 * Bit-valued item kinds without [Flags]; no member is zero, so default(ActiveItemType) matches
 * none of them.
 */
namespace Panther.Core.Model.Playlists
{
    public enum ActiveItemType
    {
        IPStream = 1 << 0,
        Text = 1 << 1,
        Image = 1 << 2,
        Video = 1 << 3,
        SyncGroup = 1 << 4,
        Encoder100 = 1 << 5,
        Playlist = 1 << 6
    }
}
