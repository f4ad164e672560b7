/*
 * Renders a thumbnail from its metadata at a given pixel size, returned as an object.
 */
using Panther.Core.Model;

namespace Panther.Core.Services
{
    public interface IStoryboardThumbnailService
    {
        object RenderThumbnail(ThumbnailMetaData tmd, int width, int height);
    }
}
