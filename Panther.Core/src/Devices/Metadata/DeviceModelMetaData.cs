using Panther.Core.Model;

namespace Panther.Core.Devices.Metadata;

/// <summary>
/// This is the base rule set for device models. Subclasses call base.OnBuild first and then
/// override the FullName and Alias access set here.
/// </summary>
public class DeviceModelMetaData : ClassMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();
        
        /////////////////////////////////
        // Serialisation rules
        /////////////////////////////////
            
        // fullName is read from the device and kept in XML
        this[nameof(DeviceModel.FullName)].Access.DeviceRead().XmlReadWrite();
            
        /////////////////////////////////
        // Validation rules 
        /////////////////////////////////
            
        // alias is read and written
        this[nameof(DeviceModel.Alias)].Access.ReadWrite();
    }
}
