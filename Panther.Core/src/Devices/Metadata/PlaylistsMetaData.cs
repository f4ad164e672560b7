using Panther.Core.Model;
using Panther.Core.Model.Playlists;
using Panther.Core.Model.Storage;

namespace Panther.Core.Devices.Metadata;

/// <summary>
/// A playlist's name, the card that plays it and its resolution; its items are read and written
/// by the playlist controller.
/// </summary>
public class PlaylistMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        this[nameof(Playlist.Alias)].Access.Ignore();
        this[nameof(Playlist.Name)].Access.ReadWrite();
        this[nameof(Playlist.Slot)].Access.ReadWrite();
        this[nameof(Playlist.Resolution)].Access.ReadWrite();
    }
}

/// <summary>
/// The queue a media input plays: what it is doing is the unit's, how it plays is set.
/// </summary>
public class ActiveQueueMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        this[nameof(ActiveQueue.FullName)].Access.Ignore();
        this[nameof(ActiveQueue.Alias)].Access.Ignore();
        this[nameof(ActiveQueue.Status)].Access.DeviceRead().DeviceReadOnFullSync();
        this[nameof(ActiveQueue.CurrentIndex)].Access.DeviceRead().DeviceReadOnFullSync();
        this[nameof(ActiveQueue.PlayMode)].Access.ReadWrite();
        this[nameof(ActiveQueue.Resolution)].Access.ReadWrite();
    }
}

/// <summary>
/// What defines a queue or playlist item; its play state comes from the unit.
/// </summary>
public class ActiveQueueItemBaseMetaData : ClassMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        this[nameof(ActiveQueueItemBase.Name)].Access.ReadWrite();
        this[nameof(ActiveQueueItemBase.Path)].Access.ReadWrite();
        this[nameof(ActiveQueueItemBase.Duration)].Access.ReadWrite();
        this[nameof(ActiveQueueItemBase.Protocol)].Access.ReadWrite();
        this[nameof(ActiveQueueItemBase.Retries)].Access.ReadWrite();
        this[nameof(ActiveQueueItemBase.LowLatencyEnabled)].Access.ReadWrite();
        this[nameof(ActiveQueueItemBase.Key)].Access.ReadWrite();
        this[nameof(ActiveQueueItemBase.EncryptionMode)].Access.ReadWrite();
        this[nameof(ActiveQueueItemBase.Status)].Access.DeviceRead().DeviceReadOnFullSync();
        this[nameof(ActiveQueueItemBase.ResultCode)].Access.DeviceRead().DeviceReadOnFullSync();
    }
}

/// <summary>
/// A container of the card's drives.
/// </summary>
public class MediaStorageMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        this[nameof(MediaStorage.FullName)].Access.Ignore();
        this[nameof(MediaStorage.Alias)].Access.Ignore();
    }
}

/// <summary>
/// A drive's name and space, as the unit reports them.
/// </summary>
public class InternalStorageMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        this[nameof(DriveStorage.FullName)].Access.Ignore();
        this[nameof(DriveStorage.Alias)].Access.Ignore();
        this[nameof(DriveStorage.Name)].Access.DeviceRead().DeviceReadOnFullSync();
        this[nameof(DriveStorage.Size)].Access.DeviceRead().DeviceReadOnFullSync();
        this[nameof(DriveStorage.Free)].Access.DeviceRead().DeviceReadOnFullSync();
    }
}

public class USBStorageMetaData : InternalStorageMetaData
{
}
