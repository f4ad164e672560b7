namespace Panther.Core.Devices;

/// <summary>
/// One recorded change that can be put back (Undo) and made again (Redo).
/// </summary>
public abstract class UndoEvent
{
    public abstract void Undo();

    public abstract void Redo();
}
