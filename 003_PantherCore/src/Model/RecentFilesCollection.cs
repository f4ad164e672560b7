namespace Panther.Core.Model
{
    public class RecentFilesCollection
    {
    }
}
