namespace Panther.Core.Model
{
    public class StoryboardRegion
    {
    }
}
