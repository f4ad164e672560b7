/*
 * Two scan types: p is zero and i is one.
 */
namespace Panther.Core.Model
{
    public enum ScanType
    {
        p,
        i
    }
}
