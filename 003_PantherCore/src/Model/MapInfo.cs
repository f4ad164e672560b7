namespace Panther.Core.Model
{
    public class MapInfo
    {
    }
}
