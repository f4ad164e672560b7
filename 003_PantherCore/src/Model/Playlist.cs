namespace Panther.Core.Model
{
    public class Playlist : DeviceModel
    {
    }
}
