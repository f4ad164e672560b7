// Stand-in for a media input card's play queues and players (the unit cannot be had): the ActiveQueue methods of
// each player edit its list of items, read back as "SlotN.InM.QueueItems", and play, pause and stop it.
using System.Text.RegularExpressions;

namespace Device;

public static class PlayQueue
{
    private static readonly Regex QueueMethod = new(@"^(?:(?<player>Slot\d+\.In\d+)\.ActiveQueue|(?<playlist>Playlists\.Playlist\d+))\.(?<method>\w+)$", RegexOptions.IgnoreCase);

    // The player's status as Play(), Pause() and Stop() leave it.
    private static readonly Dictionary<string, string> PlayerStatus = new(StringComparer.OrdinalIgnoreCase) { ["play"] = "Playing", ["pause"] = "Paused", ["stop"] = "Idle" };

    /// <summary>
    /// InsertItem(at, ...fields), ReplaceItem(at, ...fields), RemoveItem(at), MoveItem(from, to) and ClearAll(),
    /// positions from 1; a player's LoadPlaylist(Playlists.PlaylistN); a playlist's Remove() empties its slot. Null for
    /// any other method, or a player without a queue; also after Play(), Pause() and Stop(), which set the player's
    /// ActiveQueue.Status and send "MEDIA_PLAYER STATUS_CHANGED SlotN.InM,status" (the session keeps the call).
    /// </summary>
    public static bool? Call(Unit unit, string path, List<string> arguments, List<string> reply)
    {
        var match = QueueMethod.Match(path);
        // A saved playlist's items are edited the same way, under PlaylistN.Items.
        var list = !match.Success ? null
            : match.Groups["player"].Success ? unit.State.Find(match.Groups["player"].Value + ".QueueItems") : unit.State.Find(match.Groups["playlist"].Value + ".Items");
        if (list == null)
        {
            return null;
        }

        var method = match.Groups["method"].Value;
        if (match.Groups["player"].Success && PlayerStatus.TryGetValue(method, out var status))
        {
            unit.State.Find(match.Groups["player"].Value + ".ActiveQueue.Status").Value = status;
            unit.RaiseEvent("MEDIA_PLAYER", "STATUS_CHANGED", match.Groups["player"].Value, status);
            return null;
        }

        var items = list.Children.Select(c => c.Value).ToList();
        var positions = arguments.Select(a => int.TryParse(a, out var n) ? n - 1 : -1).ToList();
        bool InRange(int i, int count) => i >= 0 && i < count;
        switch (method.ToLowerInvariant())
        {
            case "remove" when match.Groups["playlist"].Success:
                // The unit's playlists are fixed slots: a removed one is free again.
                unit.State.Find(match.Groups["playlist"].Value).Set("Name", "").Set("Slot", "NULL").Set("Resolution", "NULL");
                items.Clear();
                break;
            case "loadplaylist" when match.Groups["player"].Success && arguments.Count == 1 && unit.State.Find(arguments[0] + ".Items") is { } playlist:
                items = playlist.Children.Select(c => c.Value).ToList();
                break;
            case "loadplaylist":
                return false;
            case "insertitem" when arguments.Count > 1 && InRange(positions[0], items.Count + 1):
                items.Insert(positions[0], Definition(arguments.Skip(1)));
                break;
            case "replaceitem" when arguments.Count > 1 && InRange(positions[0], items.Count):
                items[positions[0]] = Definition(arguments.Skip(1));
                break;
            case "removeitem" when arguments.Count == 1 && InRange(positions[0], items.Count):
                items.RemoveAt(positions[0]);
                break;
            case "moveitem" when arguments.Count == 2 && InRange(positions[0], items.Count) && InRange(positions[1], items.Count):
                var moved = items[positions[0]];
                items.RemoveAt(positions[0]);
                items.Insert(positions[1], moved);
                break;
            case "clearall" or "clearitems":
                items.Clear();
                break;
            case "insertitem" or "replaceitem" or "removeitem" or "moveitem":
                return false;
            default:
                return null;
        }

        list.Children.Clear();
        for (var i = 0; i < items.Count; i++)
        {
            list.Set("Item" + (i + 1), items[i]);
        }

        return true;
    }

    /// <summary>
    /// An item as the queue lists it: kind,"name","path",duration,protocol,retries,lowLatency[,"metadata"].
    /// </summary>
    private static string Definition(IEnumerable<string> fields)
    {
        return string.Join(",", fields.Select((f, i) => i is 1 or 2 or 7 ? "\"" + f.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"" : f));
    }
}
