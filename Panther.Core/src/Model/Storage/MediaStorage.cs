using Panther.Core.Model;

namespace Panther.Core.Model.Storage
{
    /// <summary>
    /// The storage of a media card ("{card}.Storage"): its internal drive and its USB drive.
    /// </summary>
    public class MediaStorage : DeviceModel
    {
        public MediaStorage()
        {
            Internal = new InternalStorage { Storage = this };
            USB = new USBStorage { Storage = this };
        }

        public Card OwnerCard { get; set; }

        public override string FullName
        {
            get => $"{OwnerCard?.FullName}.Storage";
            set { }
        }

        public InternalStorage Internal { get; }

        public USBStorage USB { get; }
    }

    /// <summary>
    /// One drive of a media card: its label and its size and free space in bytes.
    /// </summary>
    public abstract class DriveStorage : DeviceModel
    {
        public MediaStorage Storage { get; set; }

        public string Name
        {
            get => GetValue<string>(nameof(Name));
            set => SetValueNoTrackUndo(value, nameof(Name));
        }

        public long Size
        {
            get => GetValue<long>(nameof(Size));
            set => SetValueNoTrackUndo(value, nameof(Size));
        }

        public long Free
        {
            get => GetValue<long>(nameof(Free));
            set => SetValueNoTrackUndo(value, nameof(Free));
        }
    }

    /// <summary>
    /// The card's internal drive ("{card}.Storage.Local").
    /// </summary>
    public class InternalStorage : DriveStorage
    {
        public override string FullName
        {
            get => $"{Storage?.FullName}.Local";
            set { }
        }
    }

    /// <summary>
    /// The card's USB drive ("{card}.Storage.USB").
    /// </summary>
    public class USBStorage : DriveStorage
    {
        public override string FullName
        {
            get => $"{Storage?.FullName}.USB";
            set { }
        }
    }
}
