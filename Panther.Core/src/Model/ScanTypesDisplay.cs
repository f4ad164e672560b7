/*
 * Interlaced is zero here, the reverse of ScanType, so casting between the two by number swaps the
 * meaning.
 */
namespace Panther.Core.Model
{
    public enum ScanTypesDisplay
    {
        Interlaced,
        Progressive
    }
}
