// Stand-in for a video-wall processor's command line (the unit cannot be had): one client's
// conversation, independent of the transport. Framing: README.md in this folder.
using System.Text;
using System.Text.RegularExpressions;

namespace Device;

public sealed class LineSession
{
    // Item lists: a read of the list name lists the top-level items named prefix + number.
    private static readonly Dictionary<string, string> ItemLists = new(StringComparer.OrdinalIgnoreCase)
    {
        ["Slots"] = "Slot", ["Windows"] = "Window", ["Canvases"] = "Canvas", ["Layouts"] = "Layout",
        ["Stbds"] = "Stbd", ["Labels"] = "Label", ["Markers"] = "Marker", ["GuideLines"] = "GuideLine", ["Regions"] = "Region",
    };

    // Top-level items a write may create.
    private static readonly Regex CreatableItem = new(@"^(Window|Stbd|Label|Marker|GuideLine|Layout|Canvas|Region)\w+$");

    private readonly Unit _unit;
    private readonly Action<string> _send;
    private readonly HashSet<string> _subscriptions = new(StringComparer.OrdinalIgnoreCase);
    private readonly List<(string Category, string Name, string[] Data)> _pendingEvents = new();
    private readonly List<Action> _afterEvents = new();

    public LineSession(Unit unit, Action<string> send)
    {
        _unit = unit;
        _send = send;
    }

    /// <summary>The logged-in user, null before login.</summary>
    public string User { get; private set; }

    public bool IsSubscribed(string category)
    {
        lock (_subscriptions)
        {
            return _subscriptions.Contains(category);
        }
    }

    public void Send(string line)
    {
        _send(line);
    }

    /// <summary>
    /// Answers one request line: the reply lines, the end line, then any events it caused.
    /// </summary>
    public void Handle(string request)
    {
        request = request.Trim();
        var reply = new List<string>();
        bool done;
        lock (_unit.Lock)
        {
            done = Execute(request, reply);
        }

        foreach (var line in reply)
        {
            _send(line);
        }

        _send((done ? "!Done " : "!Failed ") + request);

        foreach (var (category, name, data) in _pendingEvents)
        {
            _unit.RaiseEvent(category, name, data);
        }

        _pendingEvents.Clear();

        foreach (var action in _afterEvents)
        {
            action();
        }

        _afterEvents.Clear();
    }

    #region Requests

    /// <summary>False when a method ran and failed (the "!Failed" end line).</summary>
    private bool Execute(string request, List<string> reply)
    {
        if (request.Length == 0)
        {
            return Error(reply, -100, "Identifier or command is expected");
        }

        if (IsUnterminated(request))
        {
            return Error(reply, -115, "Unterminated string");
        }

        var equals = IndexOutsideQuotes(request, '=');
        var bracket = IndexOutsideQuotes(request, '(');
        var isWrite = equals > 0 && (bracket < 0 || equals < bracket);
        var path = isWrite ? request[..equals].Trim() : bracket >= 0 ? request[..bracket].Trim() : request;
        var isCall = !isWrite && bracket >= 0;

        if (isCall && !request.EndsWith(')'))
        {
            return Error(reply, -108, "Comma or ')' expected");
        }

        var arguments = isCall ? SplitArguments(request[(bracket + 1)..^1]) : [];

        if (path.Equals("login", StringComparison.OrdinalIgnoreCase))
        {
            return Login(arguments, reply);
        }

        if (User == null)
        {
            return Error(reply, -129, "Not logged in");
        }

        if (path.Equals("logout", StringComparison.OrdinalIgnoreCase))
        {
            User = null;
            return true;
        }

        if (_unit.InStandby && !Same(path, "System.StandbyMode"))
        {
            return Error(reply, -152, "Operation not possible in standby");
        }

        if (isWrite)
        {
            return Write(path, request[(equals + 1)..].Trim(), reply);
        }

        return isCall ? Call(path, arguments, reply) : Read(path, reply);
    }

    private bool Login(List<string> arguments, List<string> reply)
    {
        if (arguments.Count < 2)
        {
            return Error(reply, -110, "More parameters expected");
        }

        if (arguments[0] != _unit.Options.User || arguments[1] != _unit.Options.Password)
        {
            return Error(reply, -132, "Invalid username or password");
        }

        if (User == null && _unit.LoggedInSessions >= _unit.Options.MaxSessions)
        {
            return Error(reply, -145, "Too many users logged in");
        }

        User = arguments[0];
        return true;
    }

    private bool Read(string path, List<string> reply)
    {
        if (Same(path, "CurrentUser"))
        {
            reply.Add($"CurrentUser = System.Security.Users.{User}");
            return true;
        }

        // The test patterns (TPG.TPGn) are listed among the unit's resources.
        if (Same(path, "Resources.TPG"))
        {
            path = "TPG";
        }

        if (ItemLists.TryGetValue(path, out var prefix))
        {
            var items = _unit.State.Root.Children.Where(c => IsItem(c.Name, prefix)).ToList();
            reply.AddRange(items.Select(i => $"{i.Name} = {DescribeChild(i)}"));
            if (items.Count == 0)
            {
                reply.Add($"{path} = <Empty>");
            }

            return true;
        }

        var node = _unit.State.Find(path);
        if (node == null)
        {
            return Error(reply, -113, "Unrecognised field name");
        }

        if (node.IsLeaf)
        {
            reply.Add($"{path} = {node.Value}");
        }
        else if (node.Children.Count == 0)
        {
            reply.Add($"{path} = <Empty>");
        }
        else
        {
            reply.AddRange(node.Children.Select(c => $"{path}.{c.Name} = {(c.IsLeaf ? c.Value : DescribeChild(c))}"));
        }

        // A canvas names the windows and layouts on it.
        if (!path.Contains('.') && IsItem(path, "Canvas"))
        {
            foreach (var (list, item) in new[] { ("WindowList", "Window"), ("LayoutList", "Layout") })
            {
                var names = _unit.State.Root.Children.Where(c => IsItem(c.Name, item) && Same(c.Child("Canvas")?.Value, path)).Select(c => c.Name);
                reply.Add($"{path}.{list} = {string.Join(",", names)}");
            }
        }

        return true;
    }

    private static string DescribeChild(Node node) => node.Children.Count == 0 ? "<Empty>" : "<...>";

    private bool Write(string path, string value, List<string> reply)
    {
        var node = _unit.State.Find(path);
        if (node == null)
        {
            var top = path.Split('.')[0];
            if (path.IndexOf('.') < 0 || (_unit.State.Find(top) == null && !CreatableItem.IsMatch(top)))
            {
                return Error(reply, -113, "Unrecognised field name");
            }

            node = _unit.State.Ensure(path);
        }
        else if (node.ReadOnly)
        {
            return Error(reply, -121, "Field is read only");
        }
        else if (!node.IsLeaf && node.Children.Count > 0)
        {
            return Error(reply, -125, "Error writing to field");
        }

        if (Same(path, "Preset.Take"))
        {
            return TakePreset(value, reply);
        }

        var changed = node.Value != value;
        node.Value = value;
        reply.Add($"{path} = {value}");

        if (changed)
        {
            QueuePropertyChanged(path, value);
        }

        if (changed && Same(path, "System.StandbyMode"))
        {
            _afterEvents.Add(() => _unit.RaisePowerModeChanged(Same(value, "On"), this));
        }

        if (Same(path, "CanvasOptions.ColourRange"))
        {
            // The outputs take the range at once: the unit reports it applied.
            _pendingEvents.Add(("CANVAS_OPTIONS", "COLOUR_RANGE_CHANGED", ["Completed"]));
        }

        return true;
    }

    /// <summary>
    /// The canvas of the storyboard shows it as current; the take completes after its Duration.
    /// </summary>
    private bool TakePreset(string value, List<string> reply)
    {
        var storyboard = int.TryParse(value, out var number) ? _unit.State.Find("Stbd" + number) : null;
        if (storyboard == null)
        {
            return Error(reply, -125, "Error writing to field");
        }

        _unit.State.Find("Preset").Set("Take", number).Set("Current", number);
        if (storyboard.Child("Canvas")?.Value is { } canvas && _unit.State.Find(canvas) is { } canvasNode)
        {
            canvasNode.Set("StbdCurrent", number);
        }

        reply.Add($"Preset.Take = {number}");

        _pendingEvents.Add(("PRESET", "PRESET_TAKE", [number.ToString()]));
        var duration = int.TryParse(storyboard.Child("Duration")?.Value, out var ms) ? ms : 0;
        _afterEvents.Add(() => Task.Delay(duration).ContinueWith(_ => _unit.RaiseEvent("PRESET", "PRESET_COMPLETE", number.ToString())));
        return true;
    }

    private bool Call(string path, List<string> arguments, List<string> reply)
    {
        foreach (var handler in _unit.Methods)
        {
            if (handler(path, arguments, reply) is { } ran)
            {
                return ran;
            }
        }

        switch (path.ToLowerInvariant())
        {
            case "addevents":
            case "removeevents":
                if (arguments.Count < 1)
                {
                    return Error(reply, -110, "More parameters expected");
                }

                lock (_subscriptions)
                {
                    if (Same(path, "AddEvents"))
                    {
                        _subscriptions.Add(arguments[0]);
                    }
                    else
                    {
                        _subscriptions.Remove(arguments[0]);
                    }
                }

                return true;
            case "startbatch":
            case "endbatch":
            case "startftp":
            case "stopftp":
                return true;
        }

        var split = path.LastIndexOf('.');
        if (split < 0)
        {
            return Error(reply, -100, "Identifier or command is expected");
        }

        var objectPath = path[..split];
        var method = path[(split + 1)..];
        var target = _unit.State.Find(objectPath);
        if (target == null && !CreatableItem.IsMatch(objectPath.Split('.')[0]))
        {
            return Error(reply, -113, "Unrecognised field name");
        }

        switch (method.ToLowerInvariant())
        {
            case "remove" when target != null && IsItem(objectPath, "Stbd"):
                // The unit's presets are fixed slots: a removed one is free again.
                Unit.FreeStoryboard(target);
                return true;
            case "remove":
                return _unit.State.Remove(objectPath);
            case "list":
                return Read(objectPath, reply);
        }

        if (ItemLists.TryGetValue(objectPath, out var prefix) && method.StartsWith("Clear", StringComparison.OrdinalIgnoreCase))
        {
            _unit.State.Root.Children.RemoveAll(c => IsItem(c.Name, prefix));
            return true;
        }

        // Any other method is kept as the arguments it was last called with.
        _unit.State.Ensure(objectPath).Set(method, "(" + string.Join(",", arguments) + ")");
        reply.Add($"{path} = ({string.Join(",", arguments)})");
        return true;
    }

    #endregion

    #region Events

    /// <summary>
    /// A changed property of a connector, canvas, layout, region or the outputs sync is
    /// announced in its event category.
    /// </summary>
    private void QueuePropertyChanged(string path, string value)
    {
        var split = path.LastIndexOf('.');
        var objectPath = path[..split];
        var property = path[(split + 1)..];

        var category = objectPath switch
        {
            _ when Regex.IsMatch(objectPath, @"^Slot\d+\.In\d+$") => "INPUT",
            _ when Regex.IsMatch(objectPath, @"^Slot\d+\.Out\d+$") => "OUTPUT",
            _ when IsItem(objectPath, "Window") => "WINDOW",
            _ when IsItem(objectPath, "Canvas") => "CANVAS",
            _ when IsItem(objectPath, "Layout") => "LAYOUT",
            _ when IsItem(objectPath, "Region") => "REGION",
            "OutputsSync" => "OUTPUTS_SYNC",
            _ => null,
        };

        if (category == "OUTPUTS_SYNC")
        {
            _pendingEvents.Add((category, "PROPERTY_CHANGED", [property, value]));
        }
        else if (category != null)
        {
            _pendingEvents.Add((category, "PROPERTY_CHANGED", [objectPath, property, value]));
        }
    }

    #endregion

    #region Helpers

    private static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

    private static bool IsItem(string name, string prefix)
    {
        var rest = name.Length > prefix.Length && name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? name[prefix.Length..] : "";
        return rest.Length > 0 && (prefix == "Region" ? rest.All(char.IsLetterOrDigit) : rest.All(char.IsDigit));
    }

    private static bool Error(List<string> reply, int code, string description)
    {
        reply.Add($"!Error {code} : {description}");
        return true;
    }

    private static bool IsUnterminated(string text)
    {
        var quoted = false;
        for (var i = 0; i < text.Length; i++)
        {
            if (text[i] == '\\' && quoted)
            {
                i++;
            }
            else if (text[i] == '"')
            {
                quoted = !quoted;
            }
        }

        return quoted;
    }

    private static int IndexOutsideQuotes(string text, char c)
    {
        var quoted = false;
        for (var i = 0; i < text.Length; i++)
        {
            if (text[i] == '\\' && quoted)
            {
                i++;
            }
            else if (text[i] == '"')
            {
                quoted = !quoted;
            }
            else if (text[i] == c && !quoted)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>Comma-separated arguments; quoted ones lose their quotes and escapes.</summary>
    private static List<string> SplitArguments(string text)
    {
        var arguments = new List<string>();
        if (text.Trim().Length == 0)
        {
            return arguments;
        }

        var current = new StringBuilder();
        var quoted = false;
        for (var i = 0; i < text.Length; i++)
        {
            var c = text[i];
            if (c == '\\' && quoted && i + 1 < text.Length)
            {
                current.Append(text[++i]);
            }
            else if (c == '"')
            {
                quoted = !quoted;
            }
            else if (c == ',' && !quoted)
            {
                arguments.Add(current.ToString().Trim());
                current.Clear();
            }
            else
            {
                current.Append(c);
            }
        }

        arguments.Add(current.ToString().Trim());
        return arguments;
    }

    #endregion
}
