/*
 * Window source details: two resolution tuples (adjusted and actual), each holding width, height,
 * scan type and the double Fresh, plus display text, preview type, aliases, full name and the
 * get-only backing data item.
 */
namespace Panther.Core.Model
{
    public interface IWindowSource
    {
        [ApiPropertyIgnore]
        (int Width, int Height, ScanType ScanType, double Fresh) AdjustedResolution { get; }
        [ApiPropertyIgnore]
        (int Width, int Height, ScanType ScanType, double Fresh) ActualResolution { get; }
        [ApiPropertyIgnore]
        string ActualResolutionText { get; }
        [ApiPropertyIgnore]
        [JsonReferenceIgnore]
        int PreviewVideoType { get; set; }
        [ApiPropertyIgnore]
        string ActualAlias { get; set; }
        string FullName { get; set; }
        [ApiPropertyIgnore]
        object DataItem { get; }
    }
}
