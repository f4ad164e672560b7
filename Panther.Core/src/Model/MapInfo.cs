namespace Panther.Core.Model
{
    /// <summary>
    /// One map as exported to a picture: its number, alias, rectangle in pixels and colour.
    /// </summary>
    public record MapInfo(int Number, string Alias, int X, int Y, int Width, int Height, PortableColor Color);
}
