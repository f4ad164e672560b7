namespace Panther.Core.Model
{
    public class RecentDevicesCollection
    {
    }
}
