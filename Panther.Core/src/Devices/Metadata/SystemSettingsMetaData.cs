/*
 * Declares access rules for the system, time and current certificate settings models. Each starts
 * from DeviceModelMetaData's rules via base.OnBuild and then marks FullName and Alias as ignored.
 * Most system fields are capabilities and limits read from the device and kept in XML.
 * StandbyMode's device write is gated: DeviceConditionalWrite receives IfStandbySupported, which
 * checks the same object's SupportsStandby flag, and that flag is itself a device-read field
 * registered further down.
 */
using Panther.Core.Model;

namespace Panther.Core.Devices.Metadata;

public class SystemSettingsMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();
            
        /////////////////////////////////
        // Serialisation rules
        /////////////////////////////////
        
        this[nameof(SystemSettings.FullName)].Access.Ignore();
        this[nameof(SystemSettings.Alias)].Access.Ignore();
            
        // The condition is passed as a method group, so it reads SupportsStandby from whatever
        // object it is given rather than from a value captured here.
        this[nameof(SystemSettings.StandbyMode)].Access
            .DeviceRead().DeviceConditionalWrite(IfStandbySupported);
        // UnitDescription and PresetEasing are plain ReadWrite, unlike the device-read
        // identification fields around them.
        this[nameof(SystemSettings.UnitDescription)].Access.ReadWrite();
        this[nameof(SystemSettings.ModelNumber)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.PresetEasing)].Access.ReadWrite();

        this[nameof(SystemSettings.ModelName)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.SerialNumber)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.BackplaneNumber)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.SoftwareVersion)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.SoftwareDate)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.APIVersion)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.Alerts)].Access.DeviceRead().XmlReadWrite();

        // The limits and Supports flags from here down all follow the same device-read,
        // XML-read-write pattern.
        this[nameof(SystemSettings.MaxInputs)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.MaxOutputs)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.MaxWindows)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.MaxWindowsOnCanvas)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.SupportsAudioTab)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.SupportsAudioBar)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.SupportsAudioWindowOutputHintName)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.SupportsAudioFollowingWindowHint)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.SupportsAudioEnabled)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.SupportsAudio)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.HasFrontPanel)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.SupportsFrontPanelBrightness)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.SupportsStandby)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.SupportsKeying)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.SupportsEnableDisableKeying)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.MaxCanvases)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.MaxLayouts)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.MaxStoryboards)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.MaxKeyframesPerStoryboard)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.MaxKeyframesPerProperty)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.MaxPlaylists)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.MaxLabels)].Access.DeviceRead().XmlReadWrite();
        this[nameof(SystemSettings.Max4KLabels)].Access.DeviceRead().XmlReadWrite();
    }

    /// <summary>
    /// Returns true only for a SystemSettings whose SupportsStandby is true. Any other object,
    /// including null, fails the type pattern and yields false, and pValue plays no part in the
    /// decision. For example, a SystemSettings with SupportsStandby false gives false.
    /// </summary>
    protected bool IfStandbySupported(object obj, object pValue)
    {
        return obj is SystemSettings settings && settings.SupportsStandby;
    }
}

public class TimeSettingsMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();
            
        /////////////////////////////////
        // Serialisation rules
        /////////////////////////////////
        
        this[nameof(TimeSettings.FullName)].Access.Ignore();
        this[nameof(TimeSettings.Alias)].Access.Ignore();

        // CurrentTime is both read from and written to the device, but only written to XML; no XML
        // read is chained.
        this[nameof(TimeSettings.CurrentTime)].Access.DeviceReadWrite().XmlWrite();
        // IsRtcPresent has XML rules only, with no device access chained.
        this[nameof(TimeSettings.IsRtcPresent)].Access.XmlReadWrite();
    }
}

public class CurrentCertificateSettingsMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();
            
        /////////////////////////////////
        // Serialisation rules
        /////////////////////////////////
        
        this[nameof(CurrentCertificateSettings.FullName)].Access.Ignore();
        this[nameof(CurrentCertificateSettings.Alias)].Access.Ignore();

        // The certificate's name and validity dates are read from the device and kept in XML, with
        // no device write.
        this[nameof(CurrentCertificateSettings.Name)].Access.DeviceRead().XmlReadWrite();
        this[nameof(CurrentCertificateSettings.StartDate)].Access.DeviceRead().XmlReadWrite();
        this[nameof(CurrentCertificateSettings.ExpiryDate)].Access.DeviceRead().XmlReadWrite();
    }
}
