using Panther.Core.Helpers;

namespace Panther.Core.Model;

/// <summary>
/// Enumeration to define tyhe output display type
/// </summary>
/// <remarks>
/// NB Above constants uses by Java API. DO NOT ALTER.
/// </remarks>
public enum DisplayType
{
    /// <summary>
    /// Members are numbered from 0 in the order listed, so do not reorder them.
    /// </summary>
    None,
    Monitor,
    Projector,
    CanvasWatcher
}
