namespace Panther.Core.Model
{
    public class Region : DeviceModel
    {
    }
}
