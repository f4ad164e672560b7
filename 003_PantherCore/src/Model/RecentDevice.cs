namespace Panther.Core.Model
{
    public class RecentDevice
    {
    }
}
