// Stand-in for a video-wall processor's storage (the unit cannot be had): the folder its FTP
// server serves, and the commands that act on what was put there (EDID install, firmware update,
// the media card's drives, the settings backup).
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;

namespace Device;

public sealed class UnitFiles : IDisposable
{
    public const string EdidFolder = "media/edids";
    public const string UpdateFolder = "UPDATE";
    public const string CertificateFolder = "media/certs";
    public const string BackupFile = "backup/settings.txt";

    private readonly Unit _unit;
    private readonly FileSystemWatcher _edidWatcher;

    public UnitFiles(Unit unit, string rootPath)
    {
        _unit = unit;
        RootPath = rootPath;
        Directory.CreateDirectory(Path.Combine(rootPath, EdidFolder));
        Directory.CreateDirectory(Path.Combine(rootPath, UpdateFolder));
        Directory.CreateDirectory(Path.Combine(rootPath, CertificateFolder));
        unit.Methods.Add(Call);
        MediaStorage = unit.Options.MediaSlot > 0 ? new MediaStorage(unit, rootPath) : null;

        // An EDID file deleted over FTP is no longer listed.
        _edidWatcher = new FileSystemWatcher(Path.Combine(rootPath, EdidFolder)) { EnableRaisingEvents = true };
        _edidWatcher.Deleted += (_, e) =>
        {
            lock (_unit.Lock)
            {
                _unit.State.Remove("EDID." + Path.GetFileNameWithoutExtension(e.Name).ToUpperInvariant());
            }
        };
    }

    /// <summary>Stops watching the storage (each watcher holds one of the system's few inotify instances).</summary>
    public void Dispose() => _edidWatcher.Dispose();

    /// <summary>The unit's storage: what FTP puts and gets.</summary>
    public string RootPath { get; }

    /// <summary>The drives of the media card (--media-slot), under media/SlotN; null without one.</summary>
    public MediaStorage MediaStorage { get; }

    /// <summary>How long the unit is gone while it restarts after a firmware update.</summary>
    public TimeSpan RestartTime { get; set; } = TimeSpan.FromSeconds(3);

    /// <summary>True while restarting: it answers nothing, not even discovery.</summary>
    public bool IsRestarting { get; private set; }

    public string MetadataPath(string fileName) => Path.Combine(RootPath, "metadata", Path.GetFileName(fileName));

    /// <summary>The methods that work on stored files; null for any other.</summary>
    private bool? Call(string path, List<string> arguments, List<string> reply)
    {
        switch (path)
        {
            case "System.EdidUtils.InstallEdid":
                return InstallEdid(arguments.FirstOrDefault() ?? "", reply);
            case "System.EdidUtils.RemoveUserEdids":
                foreach (var file in Directory.GetFiles(Path.Combine(RootPath, EdidFolder)))
                {
                    File.Delete(file);
                }

                _unit.State.Find("EDID").Children.Clear();
                return true;
            case "System.SoftwareUpdate":
                return SoftwareUpdate();
            case "System.Restart":
                _ = RestartAsync();
                return true;
            case "System.BackupToSDCard":
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(RootPath, BackupFile)));
                File.WriteAllLines(Path.Combine(RootPath, BackupFile), Settings(_unit.State.Root, ""));
                return true;
            case "System.RestoreFromSDCard":
                return RestoreBackup();
            case "System.Security.Certificates.User.UpdateCert":
                return UpdateCertificate();
            case "System.Security.Certificates.User.DeleteCert":
                _unit.State.Find("System.Security.Certificates.User").Set("Enabled", "Off").Set("Name", "", true).Set("StartDate", "", true).Set("ExpiryDate", "", true);
                return true;
        }

        var match = Regex.Match(path, @"^EDID\.(\w+)\.RemoveFile$");
        if (match.Success)
        {
            File.Delete(EdidFile(match.Groups[1].Value));
            return _unit.State.Remove("EDID." + match.Groups[1].Value);
        }

        return null;
    }

    /// <summary>
    /// Lists the EDID file NAME.EDD put in media/edids, with what its base block says; a file
    /// that is not an EDID fails.
    /// </summary>
    private bool InstallEdid(string name, List<string> reply)
    {
        var file = EdidFile(name);
        if (!Regex.IsMatch(name, @"^\w+$") || !File.Exists(file))
        {
            reply.Add($"!Error -141 : No EDID file {name}.EDD");
            return true;
        }

        var edid = File.ReadAllBytes(file);
        byte[] header = [0x00, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x00];
        if (edid.Length < 128 || !edid.Take(8).SequenceEqual(header) || edid.Take(128).Sum(b => b) % 256 != 0)
        {
            return false;
        }

        // The borders are in the first descriptor when it is a detailed timing (pixel clock not 0).
        var timing = edid[54] != 0 || edid[55] != 0;
        var manufacturer = new string([(char)('A' - 1 + ((edid[8] >> 2) & 0x1F)), (char)('A' - 1 + (((edid[8] & 0x03) << 3) | (edid[9] >> 5))), (char)('A' - 1 + (edid[9] & 0x1F))]);
        _unit.State.Ensure("EDID." + name)
            .Set("Name", MonitorName(edid) ?? name, true)
            .Set("Manufacturer", manufacturer, true)
            .Set("Filename", "/" + EdidFolder + "/" + Path.GetFileName(file), true)
            .Set("EDIDVersion", $"{edid[18]}.{edid[19]}", true)
            .Set("ManufactureDate", $"{1990 + edid[17]} week {edid[16]}", true)
            .Set("SerialNumber", BitConverter.ToInt32(edid, 12), true)
            .Set("Width_mm", edid[21] * 10, true)
            .Set("Height_mm", edid[22] * 10, true)
            .Set("HorizBdr_pix", timing ? edid[54 + 15] : 0, true)
            .Set("VertBdr_pix", timing ? edid[54 + 16] : 0, true)
            .Set("Extensions", edid[126], true);
        return true;
    }

    /// <summary>The text of the monitor name descriptor (tag 0xFC), if there is one.</summary>
    private static string MonitorName(byte[] edid)
    {
        for (var offset = 54; offset < 126; offset += 18)
        {
            if (edid[offset] == 0 && edid[offset + 1] == 0 && edid[offset + 3] == 0xFC)
            {
                return Encoding.ASCII.GetString(edid, offset + 5, 13).Split('\n')[0].Trim();
            }
        }

        return null;
    }

    /// <summary>
    /// Takes the user certificate put as media/certs/user.p12 (PKCS12 under the unit's transfer
    /// password, with its private key): its name and dates are shown. Anything else fails.
    /// </summary>
    private bool UpdateCertificate()
    {
        var user = _unit.State.Find("System.Security.Certificates.User");
        var file = Path.Combine(RootPath, CertificateFolder, "user.p12");
        X509Certificate2 certificate;
        try
        {
            certificate = X509CertificateLoader.LoadPkcs12CollectionFromFile(file, user.Child("TransferPassword").Value).FirstOrDefault(c => c.HasPrivateKey);
        }
        catch (Exception e) when (e is CryptographicException or IOException)
        {
            return false;
        }

        if (certificate == null)
        {
            return false;
        }

        user.Set("Name", certificate.GetNameInfo(X509NameType.SimpleName, false), true)
            .Set("StartDate", certificate.NotBefore.ToString("yyyy-MM-dd"), true)
            .Set("ExpiryDate", certificate.NotAfter.ToString("yyyy-MM-dd"), true);
        return true;
    }

    /// <summary>
    /// Takes the package PRODUCT-a.b.c.d….zip put in UPDATE (for this model), then restarts
    /// with that software version. Nothing there, or a package for another product, fails.
    /// </summary>
    private bool SoftwareUpdate()
    {
        var model = _unit.State.Find("System.ModelNumber").Value;
        var package = Directory.GetFiles(Path.Combine(RootPath, UpdateFolder))
            .Select(f => (File: f, Match: Regex.Match(Path.GetFileName(f), @"^(\w+)-(\d+\.\d+\.\d+\.\d+).*\.zip$", RegexOptions.IgnoreCase)))
            .FirstOrDefault(p => p.Match.Success && p.Match.Groups[1].Value.Equals(model, StringComparison.OrdinalIgnoreCase));
        if (package.File == null)
        {
            return false;
        }

        File.Delete(package.File);
        _unit.State.Find("System.SoftwareVersion").Value = package.Match.Groups[2].Value;
        _ = RestartAsync();
        return true;
    }

    /// <summary>The unit's settings (what can be written) as "path = value" lines.</summary>
    private static IEnumerable<string> Settings(Node node, string path)
    {
        return node.Children.SelectMany(c => !c.IsLeaf ? Settings(c, path + c.Name + ".") : c.ReadOnly ? [] : new[] { $"{path}{c.Name} = {c.Value}" });
    }

    /// <summary>Puts back every value the backup holds; false when there is none.</summary>
    private bool RestoreBackup()
    {
        var file = Path.Combine(RootPath, BackupFile);
        if (!File.Exists(file))
        {
            return false;
        }

        foreach (var line in File.ReadAllLines(file))
        {
            var equals = line.IndexOf(" = ", StringComparison.Ordinal);
            _unit.State.Ensure(line[..equals]).Value = line[(equals + 3)..];
        }

        return true;
    }

    private async Task RestartAsync()
    {
        // After the reply's end line.
        await Task.Delay(100);
        IsRestarting = true;
        _unit.Broadcast("!Info : Rebooting");
        await Task.Delay(RestartTime);
        IsRestarting = false;
    }

    private string EdidFile(string name)
    {
        // The program sends the name upper-cased; the file keeps the case it was put with.
        var folder = Path.Combine(RootPath, EdidFolder);
        return Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileName(f).Equals(name + ".EDD", StringComparison.OrdinalIgnoreCase))
            ?? Path.Combine(folder, name + ".EDD");
    }
}
