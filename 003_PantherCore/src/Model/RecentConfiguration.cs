namespace Panther.Core.Model
{
    public class RecentConfiguration
    {
    }
}
