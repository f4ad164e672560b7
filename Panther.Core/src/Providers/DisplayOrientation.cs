/*
 * Display orientation, landscape or portrait, with Landscape as the zero default.
 */
namespace Panther.Core.Providers
{
    public enum DisplayOrientation 
    {
        Landscape,
        Portrait
    }
}
