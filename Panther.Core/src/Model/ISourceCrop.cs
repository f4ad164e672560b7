/*
 * Crop amounts for each of the four source edges, as ints.
 */
namespace Panther.Core.Model
{
    public interface ISourceCrop
    {
        int SourceCropBottom { get; set; }
        int SourceCropLeft { get; set; }
        int SourceCropRight { get; set; }
        int SourceCropTop { get; set; }
    }
}
