// Stand-in for a media input card's storage (the unit cannot be had): its internal drive and its USB drive as
// folders of the unit's storage (media/SlotN/Local, media/SlotN/USB; the stick is plugged while its folder is
// there), the SlotN.Storage.<Drive> methods that list and change them, and the card's sync groups (NAME.sfg files
// on the internal drive, edited by SlotN.Storage.SyncGroup methods).
using System.Text.RegularExpressions;

namespace Device;

public sealed class MediaStorage
{
    public const string Category = "MEDIA_STORAGE";

    /// <summary>The internal drive's size: the card's 128 GB.</summary>
    public const long InternalSize = 128_000_000_000;

    // Result codes of OPERATION_DONE.
    private const int Done = 0, NoSource = 10, DestinationExists = 11, Failed = 12, NoSpace = 13;

    // Item types of a listing, as ListDirectory's mask selects them.
    private const int Folder = 1, Text = 2, Image = 4, Video = 8, SyncList = 16, Other = -1, AnyFile = Text | Image | Video;

    private static readonly Regex StorageMethod = new(@"^(?<card>Slot\d+)\.Storage\.(?<drive>Local|USB|SyncGroup)\.(?<method>\w+)$", RegexOptions.IgnoreCase);

    private readonly Unit _unit;
    private readonly string _card;
    private static readonly TimeSpan UsbCheckPeriod = TimeSpan.FromMilliseconds(250);

    private readonly Timer _usbCheck;
    private bool _usbPlugged;

    /// <summary>
    /// The storage of the media card in the unit's media slot, kept in media/SlotN under rootPath.
    /// </summary>
    public MediaStorage(Unit unit, string rootPath)
    {
        _unit = unit;
        _card = "Slot" + unit.Options.MediaSlot;
        CardPath = Path.Combine(rootPath, "media", _card);
        Directory.CreateDirectory(DrivePath("Local"));
        unit.Methods.Add(Call);

        lock (unit.Lock)
        {
            // The card's operating mode: Sync_1x8 plays sync groups on all its channels in step.
            unit.State.Find(_card).Set("OperatingMode", "Standard");
            Refresh();
        }

        // A stick is plugged when its folder appears, pulled when it goes; looked for until the card's folder goes.
        _usbPlugged = Directory.Exists(DrivePath("USB"));
        _usbCheck = new Timer(_ => HotPlug(), null, UsbCheckPeriod, UsbCheckPeriod);
    }


    /// <summary>The card's folder, holding a folder per drive (Local, USB).</summary>
    public string CardPath { get; }

    public string DrivePath(string drive) => Path.Combine(CardPath, drive.Equals("USB", StringComparison.OrdinalIgnoreCase) ? "USB" : "Local");

    private bool? Call(string path, List<string> arguments, List<string> reply)
    {
        var match = StorageMethod.Match(path);
        if (!match.Success || !match.Groups["card"].Value.Equals(_card, StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        var drive = match.Groups["drive"].Value;
        var method = match.Groups["method"].Value.ToLowerInvariant();
        if (drive.Equals("SyncGroup", StringComparison.OrdinalIgnoreCase))
        {
            return SyncGroup(method, arguments, reply);
        }

        var unknownOrMissing = CheckArguments(method switch
        {
            "listdirectory" => 4,
            "copy" or "move" => 2,
            "delete" or "createdirectory" => 1,
            _ => -1,
        }, arguments, reply);
        if (unknownOrMissing != false)
        {
            return unknownOrMissing;
        }

        if (method == "listdirectory")
        {
            ListDirectory(drive, arguments, reply);
            return true;
        }

        int result;
        try
        {
            result = method switch
            {
                "copy" => Copy(Resolve(drive, arguments[0]), Resolve("Local", arguments[1])),
                "move" => Move(Resolve(drive, arguments[0]), Resolve(drive, arguments[1])),
                "delete" => Delete(Resolve(drive, arguments[0])),
                _ => CreateDirectory(Resolve(drive, arguments[0])),
            };
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            // E.g. a destination folder that is not there.
            result = Failed;
        }

        Refresh();

        // The operation is done: the program waits for this after the command's reply.
        _ = Task.Run(() => _unit.RaiseEvent(Category, "OPERATION_DONE", _card, result.ToString()));
        return true;
    }

    /// <summary>
    /// For a method taking needed arguments (-1: not a method of the storage): null for no such method, true when
    /// arguments are missing (the error is in the reply), false to go on.
    /// </summary>
    private static bool? CheckArguments(int needed, List<string> arguments, List<string> reply)
    {
        if (needed < 0)
        {
            return null;
        }

        if (arguments.Count < needed)
        {
            reply.Add("!Error -110 : More parameters expected");
            return true;
        }

        return false;
    }

    #region Drives

    /// <summary>
    /// ListDirectory(path, mask, offset, count): from the folder's items of the kinds in mask (folders first, then
    /// files, each by name), count items from offset (from 0), one line each: type,"name"[,size].
    /// </summary>
    private void ListDirectory(string drive, List<string> arguments, List<string> reply)
    {
        var folder = Resolve(drive, arguments[0]);
        if (folder == null || !Directory.Exists(folder) || !int.TryParse(arguments[1], out var mask)
            || !int.TryParse(arguments[2], out var offset) || !int.TryParse(arguments[3], out var count))
        {
            return;
        }

        var folders = Directory.GetDirectories(folder).Order(StringComparer.OrdinalIgnoreCase).Select(d => (Type: Folder, Path: d));
        var files = Directory.GetFiles(folder).Order(StringComparer.OrdinalIgnoreCase).Select(f => (Type: TypeOf(f), Path: f));
        var items = folders.Concat(files)
            .Where(i => i.Type == Other ? (mask & AnyFile) != 0 : (mask & i.Type) != 0)
            .Skip(offset).Take(count);
        foreach (var (type, itemPath) in items)
        {
            var name = Quote(Path.GetFileName(itemPath));
            reply.Add(type is Folder or SyncList ? $"{type},{name}" : $"{type},{name},{new FileInfo(itemPath).Length}");
        }
    }

    private static int TypeOf(string file) => Path.GetExtension(file).ToLowerInvariant() switch
    {
        ".mp4" or ".mov" or ".mkv" or ".ts" or ".avi" or ".m4v" => Video,
        ".jpg" or ".jpeg" or ".png" or ".bmp" or ".gif" => Image,
        ".txt" => Text,
        ".sfg" => SyncList,
        _ => Other,
    };

    /// <summary>Copy(source, destination): from this drive to the internal drive.</summary>
    private int Copy(string source, string destination)
    {
        if (!IsItem(source))
        {
            return NoSource;
        }

        if (destination == null || Exists(destination))
        {
            return DestinationExists;
        }

        if (destination.StartsWith(source + Path.DirectorySeparatorChar))
        {
            return Failed;
        }

        if (SizeOf(source) > Free("Local"))
        {
            return NoSpace;
        }

        CopyItem(source, destination);
        return Done;
    }

    private static void CopyItem(string source, string destination)
    {
        if (File.Exists(source))
        {
            File.Copy(source, destination);
            return;
        }

        Directory.CreateDirectory(destination);
        foreach (var item in Directory.GetFileSystemEntries(source))
        {
            CopyItem(item, Path.Combine(destination, Path.GetFileName(item)));
        }
    }

    /// <summary>Move(source, destination) within the drive; a rename is a move in the same folder.</summary>
    private int Move(string source, string destination)
    {
        if (!IsItem(source))
        {
            return NoSource;
        }

        if (destination == null || Exists(destination))
        {
            return DestinationExists;
        }

        if (File.Exists(source))
        {
            File.Move(source, destination);
        }
        else
        {
            Directory.Move(source, destination);
        }

        return Done;
    }

    private int Delete(string item)
    {
        if (!IsItem(item))
        {
            return NoSource;
        }

        if (File.Exists(item))
        {
            File.Delete(item);
        }
        else
        {
            Directory.Delete(item, true);
        }

        return Done;
    }

    private static int CreateDirectory(string folder)
    {
        if (folder == null || Exists(folder))
        {
            return DestinationExists;
        }

        Directory.CreateDirectory(folder);
        return Done;
    }

    /// <summary>
    /// A path as the program gives it ("clips/a.mp4", "/clips/a.mp4": from the drive's root) on the drive; null
    /// when it leads out of the drive.
    /// </summary>
    private string Resolve(string drive, string path)
    {
        var root = Path.GetFullPath(DrivePath(drive));
        var full = Path.GetFullPath(Path.Combine(root, path.Trim().TrimStart('/')));
        return full == root || full.StartsWith(root + Path.DirectorySeparatorChar) ? full : null;
    }

    /// <summary>An item there, not a drive itself.</summary>
    private bool IsItem(string path) => path != null && Exists(path) && path != Path.GetFullPath(DrivePath("Local")) && path != Path.GetFullPath(DrivePath("USB"));

    private static bool Exists(string path) => File.Exists(path) || Directory.Exists(path);

    private static long SizeOf(string path) => File.Exists(path)
        ? new FileInfo(path).Length
        : Directory.Exists(path) ? Directory.GetFiles(path, "*", SearchOption.AllDirectories).Sum(f => new FileInfo(f).Length) : 0;

    #endregion

    #region Drive state

    /// <summary>
    /// SlotN.Storage.Local and .USB: Name, Size and Free (bytes). The internal drive is the card's 128 GB; a
    /// plugged stick shows the space of the folder's file system, a pulled one 0.
    /// </summary>
    private void Refresh()
    {
        var storage = _unit.State.Ensure(_card + ".Storage");
        storage.Ensure("Local").Set("Name", "Internal", true).Set("Size", InternalSize, true).Set("Free", Free("Local"), true);
        var usb = Directory.Exists(DrivePath("USB"));
        storage.Ensure("USB").Set("Name", usb ? "USB" : "", true).Set("Size", usb ? new DriveInfo(DrivePath("USB")).TotalSize : 0, true)
            .Set("Free", usb ? Free("USB") : 0, true);
    }

    private long Free(string drive) => drive == "USB"
        ? new DriveInfo(DrivePath("USB")).AvailableFreeSpace
        : InternalSize - SizeOf(DrivePath("Local"));

    private void HotPlug()
    {
        if (!Directory.Exists(CardPath))
        {
            _usbCheck.Dispose();
            return;
        }

        string[] usb;
        bool plugged;
        try
        {
            lock (_unit.Lock)
            {
                if (_usbPlugged == Directory.Exists(DrivePath("USB")))
                {
                    return;
                }

                plugged = _usbPlugged = !_usbPlugged;
                Refresh();
                usb = new[] { "Name", "Size", "Free" }.Select(p => _unit.State.Find($"{_card}.Storage.USB.{p}").Value).ToArray();
            }
        }
        catch (IOException)
        {
            // The storage went while it was looked at.
            _usbCheck.Dispose();
            return;
        }

        if (plugged)
        {
            _unit.RaiseEvent(Category, "HOTPLUG_ARRIVED", [_card, .. usb]);
        }
        else
        {
            _unit.RaiseEvent(Category, "HOTPLUG_REMOVED", _card);
        }
    }

    #endregion

    #region Sync groups

    /// <summary>
    /// ReplaceItem("group", at, kind, "name", "path", duration, protocol, retries, lowLatency) sets slot at (from 1,
    /// up to one past the last) of the group, made when missing; kind 0 empties the slot. Items("group") lists the
    /// filled slots as SlotN.Storage.SyncGroup.Items.ItemK; Swap("group", a, b) swaps two slots.
    /// </summary>
    private bool? SyncGroup(string method, List<string> arguments, List<string> reply)
    {
        var unknownOrMissing = CheckArguments(method switch
        {
            "replaceitem" => 9,
            "items" => 1,
            "swap" => 3,
            _ => -1,
        }, arguments, reply);
        if (unknownOrMissing != false)
        {
            return unknownOrMissing;
        }

        var file = Resolve("Local", arguments[0] + ".sfg");
        if (file == null || (method != "replaceitem" && !File.Exists(file)))
        {
            return false;
        }

        var slots = File.Exists(file) ? File.ReadAllLines(file).ToList() : new List<string>();
        var positions = arguments.Skip(1).Select(a => int.TryParse(a, out var n) ? n - 1 : -1).ToList();
        switch (method)
        {
            case "items":
                for (var i = 0; i < slots.Count; i++)
                {
                    if (slots[i] != Empty)
                    {
                        reply.Add($"{_card}.Storage.SyncGroup.Items.Item{i + 1} = {slots[i]}");
                    }
                }

                return true;
            case "replaceitem" when positions[0] >= 0 && positions[0] <= slots.Count:
                var definition = arguments[2] == "0" ? Empty : string.Join(",", arguments.Skip(2).Select((f, i) => i is 1 or 2 ? Quote(f) : f));
                if (positions[0] == slots.Count)
                {
                    slots.Add(definition);
                }
                else
                {
                    slots[positions[0]] = definition;
                }

                while (slots.Count > 0 && slots[^1] == Empty)
                {
                    slots.RemoveAt(slots.Count - 1);
                }

                break;
            case "swap" when positions[0] >= 0 && positions[0] < slots.Count && positions[1] >= 0 && positions[1] < slots.Count:
                (slots[positions[0]], slots[positions[1]]) = (slots[positions[1]], slots[positions[0]]);
                break;
            default:
                return false;
        }

        File.WriteAllLines(file, slots);
        Refresh();
        return true;
    }

    /// <summary>An empty slot of a sync group.</summary>
    private const string Empty = "NULL";

    #endregion

    private static string Quote(string text) => "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
}
