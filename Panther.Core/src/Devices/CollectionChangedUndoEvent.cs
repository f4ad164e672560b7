namespace Panther.Core.Devices;

/// <summary>
/// The changes to one collection within a revision: OldValue is the content before the first
/// change, NewValue is kept in step with every later change by the undo manager.
/// </summary>
public class CollectionChangedUndoEvent<T> : UndoEvent
{
    public CollectionChangedUndoEvent(IList<T> collection)
    {
        Collection = collection;
        OldValue = new List<T>(collection);
        NewValue = new List<T>(collection);
    }

    public IList<T> Collection { get; }

    public List<T> OldValue { get; }

    public List<T> NewValue { get; }

    public override void Undo()
    {
        Restore(OldValue);
    }

    public override void Redo()
    {
        Restore(NewValue);
    }

    private void Restore(List<T> items)
    {
        if (Collection is IUndoableCollection<T> undoable)
        {
            undoable.Sync(items);
            return;
        }

        Collection.Clear();
        foreach (var item in items)
        {
            Collection.Add(item);
        }
    }
}
