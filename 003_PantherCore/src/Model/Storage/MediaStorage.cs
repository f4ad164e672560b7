namespace Panther.Core.Model.Storage
{
    public class MediaStorage
    {
    }
}
