/*
 * Keeps undo and redo history as numbered revisions, each holding the property and collection
 * changes recorded while it was current. Register calls open a number through PokeAsync, and later
 * changes join it while a RevisionTracker is active; BeginBatchUpdates and EndBatchUpdates instead
 * group all changes between them under one number. PrepareRevision creates the Revision object
 * lazily once Revision runs ahead of the undo list. Undo and Redo move revisions between two
 * linked lists with capture suspended. Capture can also be switched on or off, and suspended under
 * a nesting counter that remembers the switch state.
 */
using System.Collections.Specialized;
using System.Reflection;
using System.Xml.Serialization;

using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;

using Panther.Core.Devices.Scoping;
using Panther.Core.Helpers;
using Panther.Core.MVVM;
using Panther.Core.Services;

namespace Panther.Core.Devices;

public record Revision
{
    /// <summary>
    /// One shared object returned for numbers with no stored revision, so anything added to it
    /// would show up for every such number.
    /// </summary>
    public static readonly Revision Empty = new();

    /// <summary>
    /// Keyed by object and property, so repeated changes to one property in a revision merge into a
    /// single event.
    /// </summary>
    public Dictionary<(object? sender, PropertyInfo pi), PropertyChangedUndoEvent> PropertyChanges = new();

    /// <summary>
    /// One entry per collection, whose NewValue list RegisterCollectionChanged updates in place.
    /// </summary>
    public Dictionary<object, UndoEvent> CollectionChanges = new();

    /// <summary>
    /// Undo walks both dictionaries in reverse and handles collections before properties, which is
    /// the exact mirror of Redo's order.
    /// </summary>
    public void Undo()
    {
        foreach (KeyValuePair<object, UndoEvent> change in CollectionChanges.Reverse())
        {
            change.Value.Undo();
        }

        foreach (KeyValuePair<(object? sender, PropertyInfo pi), PropertyChangedUndoEvent> change in PropertyChanges.Reverse())
        {
            change.Value.Undo();
        }
    }

    public void Redo()
    {
        foreach (KeyValuePair<(object? sender, PropertyInfo pi), PropertyChangedUndoEvent> change in PropertyChanges)
        {
            change.Value.Redo();
        }

        foreach (KeyValuePair<object, UndoEvent> change in CollectionChanges)
        {
            change.Value.Redo();
        }
    }
}

public class UndoManager : ObservableObject
{
    /// <summary>
    /// The undo list ends with the newest applied revision and the redo list starts with the next
    /// one to reapply, so Undo moves Last to the redo front and Redo moves First back.
    /// </summary>
    private readonly LinkedList<Revision> _undoList = new();
    private readonly LinkedList<Revision> _redoList = new();

    private readonly object _undoLocker = new();

    /// <summary>
    /// Static, so batch calls of every UndoManager instance serialize on one lock, although each
    /// instance keeps its own counter.
    /// </summary>
    private static readonly object _batchUndoLocker = new();

    /// <summary>
    /// Revision can be one ahead of _undoList.Count while a new number is open but nothing has been
    /// registered under it yet.
    /// </summary>
    private int _revision;

    private int  _highestRevision;

    private bool _isCapturingUndoHistory;
    private int  _suspendUndoCapturingCounter;
    private bool _capturedIsCapturingUndoHistory;

    private int _batchUndoCounter;
    public  AsyncKeepAlive? RevisionTracker;

    [MvxInject]
    [XmlIgnore]
    public IApplicationService? ApplicationService { get; set; }

    [MvxInject]
    [XmlIgnore]
    public IMvxMessenger Messenger { get; set; }

    [XmlIgnore]
    public DeviceConfiguration Configuration { get; set; }

    /// <summary>
    /// Numbers from 1 to the undo count index the undo list, and higher numbers up to
    /// HighestRevision index the redo list after it. For example, with 3 undo entries, number 5
    /// gives redo element 1. ElementAt walks the linked list, so the cost grows with the number.
    /// </summary>
    public Revision GetRevision(int number)
    {
        if (number <= 0)
        {
            return global::Panther.Core.Devices.Revision.Empty;
        }

        if (number <= _undoList.Count)
        {
            return _undoList.ElementAt(number - 1);
        }

        if (number <= HighestRevision)
        {
            return _redoList.ElementAt(number - _undoList.Count - 1);
        }

        return global::Panther.Core.Devices.Revision.Empty;
    }

    /// <summary>
    /// CanUndo turns false at or below the floor that RestrictLowerRevision sets.
    /// </summary>
    public bool CanUndo => Revision > LowestRevision;

    public bool CanRedo => Revision < HighestRevision;

    public int Revision
    {
        get => _revision;
        set
        {
            MvxOldLog.TaggedTrace("rev", $"{GetHashCode()}: Revision Changed o={_revision}, n={value}");
            _revision = value;
            RaisePropertyChanged(nameof(Revision));
            RaisePropertyChanged(nameof(CanUndo));
            RaisePropertyChanged(nameof(CanRedo));
        }
    }

    public int HighestRevision
    {
        get => _highestRevision;
        set
        {
            MvxOldLog.TaggedTrace("rev", $"{GetHashCode()}: HighestRevision Changed o={_highestRevision}, n={value}");
            _highestRevision = value;
            RaisePropertyChanged(nameof(HighestRevision));
            RaisePropertyChanged(nameof(CanUndo));
            RaisePropertyChanged(nameof(CanRedo));
        }
    }

    public int LowestRevision { get; set; } = 0;

    /// <summary>
    /// Pins the floor at the current revision. PrepareRevision moves the floor down by one whenever
    /// it trims the oldest revision.
    /// </summary>
    public void RestrictLowerRevision()
    {
        LowestRevision = Revision;
        RaisePropertyChanged(nameof(CanUndo));
    }

    public void ReleaseLowerRevision()
    {
        LowestRevision = 0;
        RaisePropertyChanged(nameof(CanUndo));
    }

    public bool IsCapturingUndoHistory
    {
        get => _isCapturingUndoHistory;
        private set
        {
            if (SetProperty(ref _isCapturingUndoHistory, value))
            {
                MvxOldLog.TaggedTrace("rev", $"{GetHashCode()}: IsCapturingUndoHistory Changed o={_isCapturingUndoHistory}, n={value}");
            }
        }
    }

    /// <summary>
    /// While capture is suspended, this and DisableUndoCapturing only store the wanted state, and
    /// the final ResumeUndoCapturing applies it.
    /// </summary>
    public void EnableUndoCapturing()
    {
        lock (_undoLocker)
        {
            if (_suspendUndoCapturingCounter > 0)
            {
                MvxOldLog.TaggedTrace("rev", $"EnableUndoCapturing - capturing is suspended (counter:{_suspendUndoCapturingCounter})");

                _capturedIsCapturingUndoHistory = true;
            }
            else
            {
                IsCapturingUndoHistory = true;
            }
        }
    }

    public void DisableUndoCapturing()
    {
        lock (_undoLocker)
        {
            if (_suspendUndoCapturingCounter > 0)
            {
                MvxOldLog.TaggedTrace("rev", $"DisableUndoCapturing - capturing is suspended (counter:{_suspendUndoCapturingCounter})");
                _capturedIsCapturingUndoHistory = false;
            }
            else
            {
                IsCapturingUndoHistory = false;
            }
        }
    }

    public void SuspendUndoCapturing()
    {
        lock (_undoLocker)
        {
            ++_suspendUndoCapturingCounter;

            LogUndoCapturingChange("SUSPENDED");

            // Only the outermost suspend saves the state and turns capture off. For example,
            // Suspend, Suspend, Resume still leaves capture off, and a second Resume restores the
            // saved value.
            if (_suspendUndoCapturingCounter == 1)
            {
                _capturedIsCapturingUndoHistory = IsCapturingUndoHistory;
                IsCapturingUndoHistory          = false;
            }
        }
    }

    public void ResumeUndoCapturing()
    {
        lock (_undoLocker)
        {
            // A resume without a matching suspend is ignored, which keeps the counter at zero or
            // above.
            if (_suspendUndoCapturingCounter <= 0)
            {
                return;
            }

            --_suspendUndoCapturingCounter;

            LogUndoCapturingChange("RESUME");

            if (_suspendUndoCapturingCounter == 0)
            {
                IsCapturingUndoHistory = _capturedIsCapturingUndoHistory;
            }
        }
    }

    private void LogUndoCapturingChange(string action)
    {
        MvxOldLog.TaggedTrace("rev", $"SuspendUndoCapturing {action} (counter:{_suspendUndoCapturingCounter}) ic = {IsCapturingUndoHistory} cic = {_capturedIsCapturingUndoHistory}");
    }

    public bool IsBatchUpdating { get; set; }

    public void BeginBatchUpdates(bool patchCurrentRevision = false, bool disallowNesting = false)
    {
        if (!IsCapturingUndoHistory)
        {
            return;
        }

        lock (_batchUndoLocker)
        {
            MvxOldLog.TaggedTrace("rev", $"************* {GetHashCode()}: _batchUndoCounter = {_batchUndoCounter}");

            // Only the outermost Begin opens a new revision, clearing redo first;
            // patchCurrentRevision instead keeps adding to the current one.
            if (_batchUndoCounter++ == 0)
            {
                MvxOldLog.TaggedTrace("rev", $"************* {GetHashCode()}: BeginBatchUpdates");

                IsBatchUpdating = true;
                // With no revision yet there is none to patch: the batch starts the first.
                if (!patchCurrentRevision || Revision == 0)
                {
                    ClearRedo();
                    IncrementRevision();
                }
            }

            // Forces the count back to one, so a single EndBatchUpdates closes the batch however
            // many Begins came before it.
            if (disallowNesting)
            {
                _batchUndoCounter = 1;
            }
        }
    }

    public void EndBatchUpdates()
    {
        if (!IsCapturingUndoHistory)
        {
            return;
        }

        lock (_batchUndoLocker)
        {
            if (!IsBatchUpdating)
            {
                return;
            }

            MvxOldLog.TaggedTrace("rev", $"************* {GetHashCode()}: _batchUndoCounter = {_batchUndoCounter}");

            if (--_batchUndoCounter == 0)
            {
                MvxOldLog.TaggedTrace("rev", $"************* {GetHashCode()}: EndBatchUpdates");

                // If nothing was registered during the batch, the revision has no entry yet, and
                // PrepareRevision adds an empty one to keep the list in step with Revision.
                if (_undoList.Count < Revision)
                {
                    PrepareRevision();
                }

                IsBatchUpdating = false;
            }
        }
    }

    public void IncrementRevision()
    {
        if (!IsCapturingUndoHistory)
        {
            return;
        }

        // HighestRevision only rises here; ClearRedo and the trimming in PrepareRevision lower it.
        Revision++;
        if (Revision > HighestRevision)
        {
            HighestRevision = Revision;
        }
    }

    /// <summary>
    /// The first change while no tracker exists opens a new revision and waits on a fresh tracker.
    /// Changes that arrive while that tracker is set only poke it and join the same revision.
    /// </summary>
    public async Task PokeAsync()
    {
        if (!IsCapturingUndoHistory)
        {
            return;
        }

        if (IsBatchUpdating)
        {
            return;
        }

        if (RevisionTracker == null)
        {
            ClearRedo();
            IncrementRevision();
            AsyncKeepAlive tracker = new AsyncKeepAlive(300);
            RevisionTracker = tracker;
            await tracker.WaitAsync();

            // The identity check stops an older wait from clearing a newer tracker, for example
            // one created after Undo set the field to null.
            if (RevisionTracker == tracker)
            {
                RevisionTracker = null;
            }
        }
        else
        {
            RevisionTracker?.Poke();
        }
    }

    public void ClearRedo()
    {
        MvxOldLog.TaggedTrace("rev", $"ClearRedo({this}, {Revision})");

        // Subscribers get the revision after which redo history is discarded; afterwards
        // HighestRevision drops to it.
        Messenger?.Publish(new ClearRedoMessage(this, Revision));
        _redoList.Clear();
        HighestRevision = Revision;
    }

    public void Close()
    {
        _undoList.Clear();
        _redoList.Clear();
    }

    public void Undo()
    {
        MvxOldLog.TaggedTrace("rev", $"{GetHashCode()}: Undo");

        if (Revision <= 0)
        {
            return;
        }

        // Dropping the tracker ends the current grouping, so the next change after an undo opens a
        // new revision instead of joining the undone one.
        RevisionTracker = null;

        // Capture is suspended so the writes made while replaying the revision are not recorded as
        // new changes.
        using (new SuspendUndoCapturing(Configuration))
        {
            MvxOldLog.TaggedTrace("rev", "Undo decrement revision");
            Revision undoRevisionNumber = _undoList.Last.Value;
            _undoList.RemoveLast();
            _redoList.AddFirst(undoRevisionNumber);

            undoRevisionNumber.Undo();

            // The number goes down only after the revision is replayed, so UndoRedoCompleteMessage
            // carries the new current revision.
            --Revision;
            Messenger?.Publish(new UndoRedoCompleteMessage(this, Revision));
            MvxOldLog.TaggedTrace("rev", $"Published Undo messages({Revision})");
        }
    }

    public void Redo()
    {
        MvxOldLog.TaggedTrace("rev", $"{GetHashCode()}: Redo");

        if (Revision >= HighestRevision)
        {
            return;
        }

        RevisionTracker = null;

        using (new SuspendUndoCapturing(Configuration))
        {
            MvxOldLog.TaggedTrace("rev", "Redo increment revision");

            // Redo raises the number before replaying, the reverse of Undo's order.
            ++Revision;
            Revision redoRevisionNumber = _redoList.First.Value;
            _redoList.RemoveFirst();
            _undoList.AddLast(redoRevisionNumber);

            redoRevisionNumber.Redo();

            Messenger?.Publish(new UndoRedoCompleteMessage(this, Revision));
            MvxOldLog.TaggedTrace("rev", $"Publish UndoRedoMessage({Revision})");
        }
    }

    public void RegisterPropertyChanged(object sender, PropertyInfo pi, object oldValue, object newValue)
    {
        if (!IsCapturingUndoHistory)
        {
            return;
        }

        // The synchronous part of PokeAsync runs up to its await, so any new revision number is
        // already set when PrepareRevision runs. The returned task is discarded.
        _ = PokeAsync();

        Revision rev = PrepareRevision();

        (object? sender, PropertyInfo pi) index = new(sender, pi);
        // For a repeat change in the same revision, the first old value is kept and only the
        // newest value is taken, so undo returns to the state from before the revision.
        if (rev.PropertyChanges.TryGetValue(index, out PropertyChangedUndoEvent? e) && e != null)
        {
            PropertyChangedUndoEvent existing = e;
            existing.NewValue = newValue;
        }
        else
        {
            rev.PropertyChanges.TryAdd(index, new PropertyChangedUndoEvent(sender, pi, oldValue, newValue));
        }
    }

    public void RegisterCollectionChanged<T>(IList<T> sender, NotifyCollectionChangedAction action, T? item = default, int newIndex = 0, int oldIndex = 0)
    {
        if (!IsCapturingUndoHistory)
        {
            return;
        }
        _ = PokeAsync();

        IList<T> key = sender;

        Revision rev = PrepareRevision();

        // The first change to a collection in a revision creates its event, and later changes
        // reuse it.
        if (!rev.CollectionChanges.TryGetValue(key, out UndoEvent? val))
        {
            val = new CollectionChangedUndoEvent<T>(key);
            rev.CollectionChanges.TryAdd(key, val);
        }

        // Each action is replayed on the event's NewValue list so that it tracks the collection's
        // contents; if NewValue is not a List<T>, nothing beyond the event itself is recorded.
        if (val is CollectionChangedUndoEvent<T> { NewValue: List<T> newList } vt)
        {
            switch (action)
            {
                case NotifyCollectionChangedAction.Add:
                    newList.Insert(newIndex, item);
                    return;

                case NotifyCollectionChangedAction.Remove:
                    newList.RemoveAt(newIndex);
                    return;

                case NotifyCollectionChangedAction.Replace:
                    newList.RemoveAt(oldIndex);
                    newList.Insert(newIndex, item);
                    return;

                // For example, [a,b,c] with oldIndex 0 and newIndex 2 becomes [b,c] after the
                // removal and then [b,c,a].
                case NotifyCollectionChangedAction.Move:
                    T? temp = newList[oldIndex];
                    newList.RemoveAt(oldIndex);
                    newList.Insert(newIndex, temp);
                    return;
                case NotifyCollectionChangedAction.Reset:
                    newList.Clear();
                    break;
            }
        }
    }

    /// <summary>
    /// Creates the Revision for the current number only when the undo list lags behind Revision;
    /// otherwise it returns the last entry.
    /// </summary>
    private Revision PrepareRevision()
    {
        Revision rev;
        if (_undoList.Count < Revision)
        {
            rev = new Revision();

            _undoList.AddLast(rev);

            // A limit of zero or less means no limit. Otherwise the oldest entries are dropped and
            // the counters shift down with them. For example, with a limit of 3, a fourth entry at
            // Revision 4 drops the first and brings Revision back to 3.
            int maxUndoSteps = ApplicationService!.ApplicationSettings.MaxUndoSteps;
            while (maxUndoSteps > 0 && _undoList.Count > maxUndoSteps)
            {
                _undoList.RemoveFirst();
                Revision--;
                HighestRevision--;
                if (LowestRevision > 0)
                {
                    LowestRevision--;
                }
            }
        }
        else
        {
            rev = _undoList.Last.Value;
        }

        return rev;
    }
}
