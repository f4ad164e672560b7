/*
 * Flag set of media browser item kinds: AllFiles is 2|4|8 = 14, AllItems adds Folder for 15, and
 * SyncList (16) belongs to neither.
 */
using System;

namespace Panther.Core.Model.Playlists.MediaBrowser
{
    [Flags]
    public enum ItemTypes
    {
        Folder = 1 << 0,
        TextFile = 1 << 1,
        ImageFile = 1 << 2,
        VideoFile = 1 << 3,
        SyncList = 1 << 4,
        /// <summary>
        /// -1 has every bit set, so masking any value with Other leaves that value unchanged.
        /// </summary>
        Other = -1,
        AllFiles = TextFile | ImageFile | VideoFile,
        AllItems = Folder | AllFiles
    }
}
