/*
 * Sets, per property, how each resource kind is exchanged with the unit and stored in the XML
 * file. Each OnBuild runs the base rules first, then picks properties by nameof and chains access
 * rules onto them. Every class here ignores Alias. Resolutions and EDIDs are read from the unit
 * and kept in XML, and resolution fields are written back only through the IfCustom check. Fonts
 * keep only their name, while IP streams and TPG keep Number in XML only and set their other
 * fields with ReadWrite.
 */
using Panther.Core.Model;

namespace Panther.Core.Devices.Metadata;

/// <summary>
/// Resolutions: the unit reports every resolution, but only custom ones (numbered from 1000) are
/// written back. The number is kept in XML, since FullName is built from it.
/// </summary>
public class ResolutionMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        // The common rules are set first, so the lines below are applied after them.
        base.OnBuild();

        this[nameof(Resolution.Alias)].Access.Ignore();
        this[nameof(Resolution.Number)].Access.XmlReadWrite();
        // Each timing field below uses the same chain: read from the unit, sent back only when
        // IfCustom passes for the object being written, and read and written in XML, so a preset
        // resolution is still saved in a file.
        this[nameof(Resolution.Name)].Access.DeviceRead().DeviceConditionalWrite(IfCustom).XmlReadWrite();
        this[nameof(Resolution.Aspect)].Access.DeviceRead().DeviceConditionalWrite(IfCustom).XmlReadWrite();
        this[nameof(Resolution.CanFramelock)].Access.DeviceRead().DeviceConditionalWrite(IfCustom).XmlReadWrite();
        this[nameof(Resolution.PixelClock)].Access.DeviceRead().DeviceConditionalWrite(IfCustom).XmlReadWrite();
        this[nameof(Resolution.ScanType)].Access.DeviceRead().DeviceConditionalWrite(IfCustom).XmlReadWrite();
        this[nameof(Resolution.HActive)].Access.DeviceRead().DeviceConditionalWrite(IfCustom).XmlReadWrite();
        this[nameof(Resolution.HFrontPorch)].Access.DeviceRead().DeviceConditionalWrite(IfCustom).XmlReadWrite();
        this[nameof(Resolution.HSyncPulse)].Access.DeviceRead().DeviceConditionalWrite(IfCustom).XmlReadWrite();
        this[nameof(Resolution.HBackPorch)].Access.DeviceRead().DeviceConditionalWrite(IfCustom).XmlReadWrite();
        this[nameof(Resolution.VActive)].Access.DeviceRead().DeviceConditionalWrite(IfCustom).XmlReadWrite();
        this[nameof(Resolution.VFrontPorch)].Access.DeviceRead().DeviceConditionalWrite(IfCustom).XmlReadWrite();
        this[nameof(Resolution.VSyncPulse)].Access.DeviceRead().DeviceConditionalWrite(IfCustom).XmlReadWrite();
        this[nameof(Resolution.VBackPorch)].Access.DeviceRead().DeviceConditionalWrite(IfCustom).XmlReadWrite();
        this[nameof(Resolution.HSyncPolarity)].Access.DeviceRead().DeviceConditionalWrite(IfCustom).XmlReadWrite();
        this[nameof(Resolution.VSyncPolarity)].Access.DeviceRead().DeviceConditionalWrite(IfCustom).XmlReadWrite();
        this[nameof(Resolution.CEAID)].Access.DeviceRead().DeviceConditionalWrite(IfCustom).XmlReadWrite();
        this[nameof(Resolution.Origin)].Access.DeviceRead().DeviceConditionalWrite(IfCustom).XmlReadWrite();
    }

    /// <summary>
    /// The as-cast and ?. turn a null or non-Resolution object into null, and null == true is
    /// false, so the write is refused. For a Resolution the result is its IsCustom. pValue, the
    /// value about to be written, plays no part.
    /// </summary>
    protected bool IfCustom(object obj, object pValue) => (obj as Resolution)?.IsCustom == true;
}

/// <summary>
/// EDIDs are installed on the unit by file transfer, so their details are only read.
/// </summary>
public class EdidMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        // Only Alias is set aside here; FullName keeps whatever the base rules give it, whereas
        // fonts ignore both.
        this[nameof(Edid.Alias)].Access.Ignore();
        // EdidController adds the file name to the device read, as the read does not carry it.
        this[nameof(Edid.EdidFileName)].Access.DeviceRead().XmlReadWrite();
        // Like the file name, every EDID detail pairs a device read with XML storage and has no
        // device write rule.
        this[nameof(Edid.Name)].Access.DeviceRead().XmlReadWrite();
        this[nameof(Edid.Manufacturer)].Access.DeviceRead().XmlReadWrite();
        this[nameof(Edid.Filename)].Access.DeviceRead().XmlReadWrite();
        this[nameof(Edid.EDIDVersion)].Access.DeviceRead().XmlReadWrite();
        this[nameof(Edid.ManufactureDate)].Access.DeviceRead().XmlReadWrite();
        this[nameof(Edid.SerialNumber)].Access.DeviceRead().XmlReadWrite();
        this[nameof(Edid.Width_mm)].Access.DeviceRead().XmlReadWrite();
        this[nameof(Edid.Height_mm)].Access.DeviceRead().XmlReadWrite();
        this[nameof(Edid.HorizBdr_pix)].Access.DeviceRead().XmlReadWrite();
        this[nameof(Edid.VertBdr_pix)].Access.DeviceRead().XmlReadWrite();
        this[nameof(Edid.Extensions)].Access.DeviceRead().XmlReadWrite();
    }
}

/// <summary>
/// Fonts are installed on the unit; only their names are read.
/// </summary>
public class FontMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        this[nameof(Font.FullName)].Access.Ignore();
        this[nameof(Font.Alias)].Access.Ignore();
        this[nameof(Font.Name)].Access.DeviceRead().XmlReadWrite();
    }
}

/// <summary>
/// An IP stream is defined in the application, so its settings, Key and IV included, use ReadWrite
/// rather than the read-only forms above; Number alone is limited to XML.
/// </summary>
public class IPStreamMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        this[nameof(IPStream.Alias)].Access.Ignore();
        this[nameof(IPStream.Number)].Access.XmlReadWrite();
        this[nameof(IPStream.Name)].Access.ReadWrite();
        this[nameof(IPStream.URL)].Access.ReadWrite();
        this[nameof(IPStream.Transport)].Access.ReadWrite();
        this[nameof(IPStream.EncryptionMode)].Access.ReadWrite();
        this[nameof(IPStream.Key)].Access.ReadWrite();
        this[nameof(IPStream.IV)].Access.ReadWrite();
    }
}

/// <summary>
/// Same layout as IPStreamMetaData: Alias ignored, Number in XML only, and pattern, moving bar and
/// resolution both ways.
/// </summary>
public class TPGMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        this[nameof(TPG.Alias)].Access.Ignore();
        this[nameof(TPG.Number)].Access.XmlReadWrite();
        this[nameof(TPG.Pattern)].Access.ReadWrite();
        this[nameof(TPG.MovingBar)].Access.ReadWrite();
        this[nameof(TPG.Resolution)].Access.ReadWrite();
    }
}
