/*
 * Marks whether a resize thumb sits on an edge or a corner.
 */
namespace Panther.WPF.Controls;

public enum ResizeThumbType
{
    Edge,
    Corner
}
