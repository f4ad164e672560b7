// Stand-in for a VPS10/VPS7 video-wall processor (the real unit cannot be had): its state tree,
// its one user, and the sessions of the clients talking to it over any transport.
namespace Device;

public sealed class UnitOptions
{
    public string Model { get; set; } = "VPS10";
    public string User { get; set; } = "admin";
    public string Password { get; set; } = "admin";
    public int MaxSessions { get; set; } = 4;

    /// <summary>The slot of a MEDIA_4K IN card (two players, each with a play queue); 0 for none.</summary>
    public int MediaSlot { get; set; }
}

public sealed class Unit
{
    private readonly List<LineSession> _sessions = new();

    public Unit(UnitOptions options)
    {
        Options = options;
        Seed();
        Methods.Add((path, arguments, reply) => PlayQueue.Call(this, path, arguments, reply));
        Methods.Add(ClearSettings);
    }

    public UnitOptions Options { get; }

    public StateTree State { get; } = new();

    /// <summary>Held while a request is handled, so each one sees and leaves a whole state.</summary>
    public object Lock { get; } = new();

    public bool InStandby => State.Find("System.StandbyMode")?.Value == "On";

    /// <summary>A new client: the transport gives it a way to send lines.</summary>
    public LineSession Open(Action<string> send)
    {
        var session = new LineSession(this, send);
        lock (_sessions)
        {
            _sessions.Add(session);
        }

        return session;
    }

    public void Close(LineSession session)
    {
        lock (_sessions)
        {
            _sessions.Remove(session);
        }
    }

    public int LoggedInSessions
    {
        get
        {
            lock (_sessions)
            {
                return _sessions.Count(s => s.User != null);
            }
        }
    }

    /// <summary>
    /// Methods carried out elsewhere (stored files, say): each gives null for a method it does
    /// not know, or else whether it ran (false: "!Failed").
    /// </summary>
    public List<Func<string, List<string>, List<string>, bool?>> Methods { get; } = new();

    /// <summary>Sends a line of the unit's own ("!Info : Rebooting") to every session.</summary>
    public void Broadcast(string line)
    {
        List<LineSession> sessions;
        lock (_sessions)
        {
            sessions = _sessions.ToList();
        }

        foreach (var session in sessions)
        {
            session.Send(line);
        }
    }

    /// <summary>Sends "!Event : CATEGORY NAME data" to every session subscribed to the category.</summary>
    public void RaiseEvent(string category, string name, params string[] data)
    {
        var line = $"!Event : {category} {name} {string.Join(",", data.Select(Quote))}".TrimEnd();
        List<LineSession> sessions;
        lock (_sessions)
        {
            sessions = _sessions.Where(s => s.IsSubscribed(category)).ToList();
        }

        foreach (var session in sessions)
        {
            session.Send(line);
        }
    }

    /// <summary>
    /// System.StandbyMode changed: "SYSTEM POWER_MODE_CHANGED Standby" to the subscribed sessions but
    /// the one that asked (it knows); leaving standby, "Resuming" then "Resumed" to all of them.
    /// </summary>
    public void RaisePowerModeChanged(bool standby, LineSession asking)
    {
        foreach (var mode in standby ? new[] { "Standby" } : new[] { "Resuming", "Resumed" })
        {
            List<LineSession> sessions;
            lock (_sessions)
            {
                sessions = _sessions.Where(s => s.IsSubscribed("SYSTEM") && !(standby && s == asking)).ToList();
            }

            sessions.ForEach(s => s.Send("!Event : SYSTEM POWER_MODE_CHANGED " + mode));
        }
    }

    /// <summary>
    /// A card's core reaches a temperature (the stand-in's heat, given from outside): its Carddata.CoreTemperature
    /// takes it and its Alerts follow (OverTemperature from 85 degrees, else OK); a change of the alerts is told as
    /// "MODULE_CORE_TEMPERATURE ALERT SlotN,alerts,celsius".
    /// </summary>
    public void SetCoreTemperature(string card, int celsius)
    {
        var alerts = celsius >= 85 ? "OverTemperature" : "OK";
        bool changed;
        lock (Lock)
        {
            var carddata = State.Find(card).Ensure("Carddata");
            changed = carddata.Child("Alerts")?.Value != alerts;
            carddata.Set("Alerts", alerts, true).Set("CoreTemperature", celsius, true);
        }

        if (changed)
        {
            RaiseEvent("MODULE_CORE_TEMPERATURE", "ALERT", card, alerts, celsius.ToString());
        }
    }

    private static string Quote(string field)
    {
        return field.IndexOfAny([',', ' ', '"']) < 0 ? field : "\"" + field.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
    }

    /// <summary>
    /// System.ClearSettings(): the settings under System go back to the factory's; what the unit
    /// reports of itself (read-only) stays.
    /// </summary>
    private bool? ClearSettings(string path, List<string> arguments, List<string> reply)
    {
        if (!path.Equals("System.ClearSettings", StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        Restore(State.Find("System"), new Unit(Options).State.Find("System"));
        return true;
    }

    private static void Restore(Node node, Node factory)
    {
        node.Children.RemoveAll(c => !c.ReadOnly && factory.Child(c.Name) == null);
        foreach (var original in factory.Children)
        {
            var child = node.Ensure(original.Name);
            if (!original.IsLeaf)
            {
                Restore(child, original);
            }
            else if (!child.ReadOnly)
            {
                child.Value = original.Value;
                child.ReadOnly = original.ReadOnly;
            }
        }
    }

    /// <summary>A preset slot with nothing in it (the unit keeps its presets as fixed slots).</summary>
    public static void FreeStoryboard(Node storyboard)
    {
        storyboard.Children.Clear();
        storyboard.Set("Name", "").Set("Canvas", "NULL").Set("Duration", 0).Ensure("Kfrms");
    }

    /// <summary>
    /// The unit as it leaves the factory, from a short description of the model: its system
    /// node, settings, slots with cards, a canvas with its layout, two windows and a preset on it,
    /// and free windows and presets.
    /// </summary>
    private void Seed()
    {
        var isVps7 = Options.Model.Equals("VPS7", StringComparison.OrdinalIgnoreCase);
        var model = isVps7 ? "VPS7" : "VPS10";
        var cards = isVps7
            ? new[] { ("HDMI_4K 4-IN", "In", 4), ("OB_HDMI_4K 2-OUT", "Out", 2) }
            : new[] { ("HDMI_4K 4-IN", "In", 4), ("HDMI_4K 4-OUT", "Out", 4) };

        var root = State.Root;

        var system = root.Ensure("System")
            .Set("ModelNumber", model, true)
            .Set("ModelName", "VisionPro-Video-Wall " + model, true)
            .Set("SerialNumber", isVps7 ? "SN7000123" : "SN1000123", true)
            .Set("BackplaneNumber", "BP-" + model, true)
            .Set("BackplaneVersion", 9900, true)
            .Set("SoftwareVersion", "1.4.2", true)
            .Set("SoftwareDate", "2024-05-01", true)
            .Set("APIVersion", "1.3.1", true)
            .Set("Alerts", "OK", true)
            .Set("UnitDescription", model + " stand-in")
            .Set("StandbyMode", "Off")
            .Set("MaxCanvases", 4, true)
            .Set("MaxLayouts", 4, true)
            .Set("MaxWindows", 16, true)
            .Set("MaxStoryboards", 16, true)
            .Set("MaxKeyframesPerStoryboard", 1000, true)
            .Set("MaxKeyframesPerProperty", 100, true)
            .Set("MaxPlaylists", 32, true);
        system.Ensure("Messages").Set("MinimalImageMode", "No", true);
        system.Ensure("Time").Set("CurrentTime", "2024-05-01 12:00:00").Ensure("NTP").Set("Enabled", "No").Set("Server", "pool.ntp.org");
        var security = system.Ensure("Security").Set("LoginRequired", "Yes")
            .Set("AdminUsername", Options.User).Set("AdminRole", "Administrator").Set("AdminTimeout", 0);
        security.Ensure("Defaults").Set("AutoLogoutTime", 0);
        security.Ensure("Users").Ensure(Options.User).Set("Role", "Administrator", true);
        security.Ensure("Certificates").Ensure("Current").Set("Name", "stand-in", true);
        // The key a user certificate is sent under (UpdateCert), the unit's own.
        security.Ensure("Certificates").Ensure("User").Set("TransferPassword", Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(16)), true)
            .Set("Enabled", "Off").Set("Name", "", true).Set("StartDate", "", true).Set("ExpiryDate", "", true);
        system.Ensure("Comms").Ensure("Ethernet").Set("IPAddress", "127.0.0.1").Set("IPSubnetMask", "255.0.0.0").Set("IPGateway", "0.0.0.0")
            .Ensure("DHCP").Set("Enabled", "On").Set("IPAddress", "127.0.0.1", true).Set("IPSubnetMask", "255.0.0.0", true).Set("IPGateway", "0.0.0.0", true);
        system.Ensure("Clients").Ensure("Ftp").Set("IPAddress", "0.0.0.0").Set("User", "").Set("Port", 21);
        system.Ensure("Services").Ensure("SNMP").Set("Enabled", "Off");
        // Health readings: the fans and the backplane's and power supplies' sensors.
        system.Ensure("TemperatureControl").Set("FanSpeed", 35, true);
        system.Ensure("Sensors").Set("BPTemperature_degC", 41, true).Set("BPFPGACore_degC", 56, true).Set("BPCenterLow_degC", 38, true)
            .Set("PSU1_degC", 36, true).Set("PSU1Fan_RPM", 5200, true).Set("PSU2_degC", 37, true).Set("PSU2Fan_RPM", 5100, true);

        for (var slot = 1; slot <= cards.Length; slot++)
        {
            var (cardType, connectorType, connectors) = cards[slot - 1];
            var node = root.Ensure("Slot" + slot).Set("CardType", cardType, true).Set("Status", "READY", true);
            var carddata = node.Ensure("Carddata").Set("Alerts", "OK", true).Set("CoreTemperature", 40, true);
            if (connectorType == "Out")
            {
                carddata.Set("MemoryStatus", "OK", true);
            }
            for (var n = 1; n <= connectors; n++)
            {
                var connector = node.Ensure(connectorType + n).Set("Alias", "NULL").Set("Status", "OK", true);
                connector.Ensure("Maps");
            }
        }

        // The other slots are empty, but for the media card's.
        for (var slot = cards.Length + 1; slot <= 12; slot++)
        {
            root.Ensure("Slot" + slot);
        }

        if (Options.MediaSlot > 0)
        {
            var media = root.Ensure("Slot" + Options.MediaSlot).Set("CardType", "MEDIA_4K IN", true).Set("Status", "READY", true);
            for (var n = 1; n <= 2; n++)
            {
                var player = media.Ensure("In" + n).Set("Alias", "NULL").Set("Status", "OK", true);
                player.Ensure("Maps");
                player.Ensure("ActiveQueue").Set("Status", "Idle", true).Set("CurrentIndex", 0, true).Set("PlayMode", "Single").Set("Resolution", "NULL");
                player.Ensure("QueueItems");
            }

            // The card's own network port: DHCP, with the address a DHCP server gave it.
            media.Ensure("Networking").Set("Mode", "DHCP").Set("IPAddress", "0.0.0.0").Set("IPSubnetMask", "0.0.0.0").Set("IPGateway", "0.0.0.0")
                .Set("IP_DNS1", "0.0.0.0").Set("IP_DNS2", "0.0.0.0").Set("MACAddress", "00:11:22:33:44:55", true).Set("LinkSpeed", 1000, true)
                .Ensure("DHCP").Set("IPAddress", "127.0.0.3", true).Set("IPSubnetMask", "255.0.0.0", true).Set("IPGateway", "127.0.0.1", true)
                .Set("IP_DNS1", "127.0.0.1", true).Set("IP_DNS2", "0.0.0.0", true);
            media.Ensure("Carddata").Set("Alerts", "OK", true).Set("CoreTemperature", 45, true);
        }

        root.Ensure("Canvas1").Set("Alias", "NULL").Set("StbdCurrent", 0);
        root.Ensure("Layout1").Set("Alias", "NULL").Set("Canvas", "Canvas1").Set("CanWidth4kUnit", 1).Set("CanHeight4kUnit", 1).Set("CanXCentre", 0).Set("CanYCentre", 0);
        root.Ensure("CanvasOptions").Set("ColourRange", "SDR_YCCL_709");
        for (var w = 1; w <= 2; w++)
        {
            root.Ensure("Window" + w).Set("Alias", "NULL").Set("Canvas", "Canvas1").Set("Input", "Slot1.In" + w)
                .Set("Width", 1920).Set("Height", 1080).Set("CenterX", 960 + (w - 1) * 1920).Set("CenterY", 540)
                .Set("Zorder", w).Set("Rotation", 0).Set("HFlip", "Off").Set("VFlip", "Off");
        }

        // The other windows and presets up to the unit's limits are free: no canvas, no name.
        for (var w = 3; w <= 16; w++)
        {
            root.Ensure("Window" + w).Set("Alias", "NULL").Set("Canvas", "NULL").Set("Input", "NULL").Set("Width", 0).Set("Height", 0)
                .Set("CenterX", 0).Set("CenterY", 0).Set("Zorder", 0).Set("Rotation", 0).Set("HFlip", "Off").Set("VFlip", "Off");
        }

        root.Ensure("Stbd1").Set("Name", "Opening").Set("Canvas", "Canvas1").Set("Duration", 0).Ensure("Kfrms");
        for (var n = 2; n <= 16; n++)
        {
            FreeStoryboard(root.Ensure("Stbd" + n));
        }

        root.Ensure("Preset").Set("Take", 0).Set("Current", 0);

        // The unit's standard modes (CEA-861 timings): name, pixel clock (Hz), H and V active, front porch, sync, back porch, CEA id.
        var modes = new (string Name, int Clock, int[] H, int[] V, int Cea)[]
        {
            ("1280x720p60", 74250000, [1280, 110, 40, 220], [720, 5, 5, 20], 4),
            ("1920x1080p60", 148500000, [1920, 88, 44, 148], [1080, 4, 5, 36], 16),
            ("3840x2160p30", 297000000, [3840, 176, 88, 296], [2160, 8, 10, 72], 95),
        };
        for (var n = 0; n < modes.Length; n++)
        {
            var (name, clock, h, v, cea) = modes[n];
            root.Ensure("Resolutions").Ensure("Resolution" + (n + 1)).Set("Name", name, true).Set("Aspect", "16:9", true).Set("CanFramelock", "Yes", true)
                .Set("PixelClock", clock, true).Set("ScanType", "p", true)
                .Set("HActive", h[0], true).Set("HFrontPorch", h[1], true).Set("HSyncPulse", h[2], true).Set("HBackPorch", h[3], true)
                .Set("VActive", v[0], true).Set("VFrontPorch", v[1], true).Set("VSyncPulse", v[2], true).Set("VBackPorch", v[3], true)
                .Set("HSyncPolarity", "P", true).Set("VSyncPolarity", "P", true).Set("CEAID", cea, true).Set("Origin", "CEA", true);
        }
        root.Ensure("EDID");
        // Free slots (no name) for the streams and playlists the unit keeps.
        for (var n = 1; n <= 16; n++)
        {
            root.Ensure("IPStreams").Ensure("Stream" + n).Set("Name", "").Set("URL", "").Set("Transport", "Auto").Set("EncryptionMode", "None").Set("Key", "").Set("IV", "");
        }

        for (var n = 1; n <= 20; n++)
        {
            root.Ensure("Playlists").Ensure("Playlist" + n).Set("Name", "").Set("Slot", "NULL").Set("Resolution", "NULL").Ensure("Items");
        }
        root.Ensure("Resources").Ensure("Images");
        for (var tpg = 1; tpg <= 2; tpg++)
        {
            root.Ensure("TPG").Ensure("TPG" + tpg).Set("Pattern", tpg == 1 ? "Bars_n_Ramps" : "Grid_8x8").Set("MovingBar", "Off").Set("Resolution", "1280x720p60");
        }
        root.Ensure("FrontPanel").Ensure("Backlight").Set("Brightness", 50);
        root.Ensure("FrontPanel").Ensure("Display").Set("Brightness", 50);
        root.Ensure("OutputsSync").Set("Enabled", "No");
    }
}
