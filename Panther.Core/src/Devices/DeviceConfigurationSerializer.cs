using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Panther.Core.Devices.Metadata;
using Panther.Core.Devices.Metadata.Access;
using Panther.Core.Devices.XmlSerializers;

namespace Panther.Core.Devices;

/// <summary>
/// Saves a configuration to a file and loads it back. The file is one XML element named after the
/// configuration's root, holding a header and one section per registered serializer, written in
/// SerialiseOrder and read in DeserialiseOrder. Which properties of a model go into the file is
/// decided by the XML rules of the metadata manager. The header carries a SHA-256 checksum of the
/// rest of the file.
/// </summary>
public class DeviceConfigurationSerializer : ISerializeManager
{
    private const string HeaderNodeName = "Header";
    private const string NameAttributeName = "Name";
    private const string ChecksumAttributeName = "Checksum";
    private const string SystemSettingsNodeName = "SystemSettings";
    private const string ModelNumberAttributeName = "ModelNumber";

    public DeviceConfigurationSerializer()
    {
        Serializers = new XmlSerializerManager(this);
    }

    public XmlSerializerManager Serializers { get; }

    public MetaDataManager MetaDataManager { get; set; }

    /// <summary>
    /// The configuration being saved or loaded; the section serializers work on it.
    /// </summary>
    public DeviceConfiguration Configuration { get; private set; }

    public ConfigurationFileHeader Header { get; } = new();

    #region ISerializeManager

    public SyncStatus SyncStatusWithDevice { get; set; }

    /// <summary>
    /// A file always holds every property, not only the changed ones.
    /// </summary>
    public SynchronizationMode SynchronizationMode { get; set; } = SynchronizationMode.SyncAll;

    public IProgress<string> Progress { get; set; }

    public IEnumerable<PropertyInfo> GetPropertyList(object obj, SerializeDirection direction)
    {
        return MetaDataManager.GetPropertyList<XmlProperty>(obj, direction);
    }

    public bool ShouldSerializeProperty(SerializeDirection direction, ref string propertyName, object obj, object pValue)
    {
        return MetaDataManager.ShouldSerializeProperty<XmlProperty>(direction, propertyName, obj, pValue);
    }

    #endregion

    public async Task SaveAsync(DeviceConfiguration configuration, Stream stream, CancellationToken ct)
    {
        Configuration = configuration;

        var xRoot = new XElement(configuration.RootName);
        var xHeader = xRoot.CreateAndAddWithPrefix(HeaderNodeName);
        xHeader.SetAttributeValue(NameAttributeName, configuration.Name);
        xHeader.SetAttributeValue(nameof(Header.SoftwareVersionUsed), Header.SoftwareVersionUsed);

        foreach (var serializer in Serializers.OrderBy(s => s.SerialiseOrder))
        {
            ct.ThrowIfCancellationRequested();
            Progress?.Report(SectionName(serializer));
            await serializer.SerialiseAsync(xRoot);
        }

        xHeader.SetAttributeValue(ChecksumAttributeName, ComputeChecksum(xRoot));
        await new XDocument(xRoot).SaveAsync(stream, SaveOptions.None, ct);
    }

    /// <summary>
    /// The model number of the unit the file was made for, so the product can be set up before the
    /// file is loaded.
    /// </summary>
    public async Task<string> IdentifyAsync(Stream stream, CancellationToken ct)
    {
        var xRoot = await LoadRootAsync(stream, ct);
        return xRoot.ElementWithPrefix(SystemSettingsNodeName)?.Attribute(ModelNumberAttributeName)?.Value
            ?? throw new InvalidDataException("The file does not name the unit it is a configuration for.");
    }

    /// <summary>
    /// True when the checksum matches the content, false when it does not, null when the file has
    /// none.
    /// </summary>
    public async Task<bool?> CheckAsync(Stream stream, CancellationToken ct)
    {
        var xRoot = await LoadRootAsync(stream, ct);
        var xChecksum = xRoot.ElementWithPrefix(HeaderNodeName)?.Attribute(ChecksumAttributeName);
        if (xChecksum is null)
        {
            return null;
        }

        xChecksum.Remove();
        return string.Equals(xChecksum.Value, ComputeChecksum(xRoot), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Reads every section into the configuration and then completes its loading.
    /// </summary>
    public async Task LoadAsync(DeviceConfiguration configuration, Stream stream, CancellationToken ct)
    {
        Configuration = configuration;

        var xRoot = await LoadRootAsync(stream, ct);
        var xHeader = xRoot.ElementWithPrefix(HeaderNodeName);
        if (xHeader?.Attribute(NameAttributeName) is { } xName)
        {
            configuration.Name = xName.Value;
        }

        if (Version.TryParse(xHeader?.Attribute(nameof(Header.SoftwareVersionUsed))?.Value, out var softwareVersionUsed))
        {
            Header.SoftwareVersionUsed = softwareVersionUsed;
        }

        foreach (var serializer in Serializers.OrderBy(s => s.DeserialiseOrder))
        {
            ct.ThrowIfCancellationRequested();
            Progress?.Report(SectionName(serializer));
            await serializer.DeserialiseAsync(xRoot);
        }

        configuration.LoadingComplete();
    }

    /// <summary>
    /// Loads only the storyboards section of xParent, through the registered storyboards
    /// serializer.
    /// </summary>
    public void LoadStoryboards(DeviceConfiguration configuration, XElement xParent)
    {
        Configuration = configuration;
        Serializers.Get<StoryboardsXmlSerializer>().OnDeserialise(xParent);
    }

    private static async Task<XElement> LoadRootAsync(Stream stream, CancellationToken ct)
    {
        if (stream.CanSeek)
        {
            stream.Position = 0;
        }

        return (await XDocument.LoadAsync(stream, LoadOptions.None, ct)).Root;
    }

    private static string ComputeChecksum(XElement xRoot)
    {
        var content = Encoding.UTF8.GetBytes(xRoot.ToString(SaveOptions.DisableFormatting));
        return Convert.ToHexString(SHA256.HashData(content));
    }

    private static string SectionName(IXmlSerializer serializer)
    {
        return serializer.GetType().Name.Replace("XmlSerializer", string.Empty);
    }
}
