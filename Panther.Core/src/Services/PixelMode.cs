/*
 * Names two pixel modes: Physical and Canvas; Physical is the default value.
 */
namespace Panther.Core.Services
{
    public enum PixelMode
    {
        Physical,
        Canvas
    }
}
