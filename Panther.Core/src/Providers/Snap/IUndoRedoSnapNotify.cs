namespace Panther.Core.Providers.Snap;

/// <summary>
/// Marks a snap provider whose snap lines are generated again after an undo or redo.
/// </summary>
public interface IUndoRedoSnapNotify
{
}
