using System.Xml.Serialization;
using Panther.Core.Model;
using Panther.Core.MVVM;

namespace Panther.Core.Devices;

/// <summary>
/// Base of a configuration: its undo history, the value state (Operation) that every model of it
/// reads and writes, and the editing flags the editors share.
/// </summary>
public class ConfigurationWithUndoRedo : MvxModel
{
    private string _name;
    private Operation _operation = Operation.BaseValue;
    private bool _isRecording;
    private bool _isEditing;

    [XmlIgnore]
    public UndoManager Undo { get; protected set; }

    public string Name
    {
        get => _name;
        set => Set(ref _name, value);
    }

    /// <summary>
    /// Base values while editing, animation values while a storyboard is previewed; models follow
    /// it, and editor items refresh on the message.
    /// </summary>
    [XmlIgnore]
    public Operation Operation
    {
        get => _operation;
        set
        {
            if (Set(ref _operation, value))
            {
                RaisePropertyChanged(nameof(IsAnimating));
                Messenger?.Publish(new ConfigurationOperationChangedMesssage(this));
            }
        }
    }

    [XmlIgnore]
    public bool IsAnimating => Operation == Operation.AnimationValue;

    /// <summary>
    /// While set, the timeline editor turns window edits into keyframes.
    /// </summary>
    [XmlIgnore]
    public bool IsRecording
    {
        get => _isRecording;
        set
        {
            if (Set(ref _isRecording, value))
            {
                Messenger?.Publish(new IsRecordingnChangedMesssage(this, value));
            }
        }
    }

    [XmlIgnore]
    public bool IsEditing
    {
        get => _isEditing;
        set => Set(ref _isEditing, value);
    }

    #region Undo

    [XmlIgnore]
    public bool IsCapturingUndoHistory
    {
        get => Undo.IsCapturingUndoHistory;
        set
        {
            if (value)
            {
                EnableUndoCapturing();
            }
            else
            {
                DisableUndoCapturing();
            }
        }
    }

    public void EnableUndoCapturing()
    {
        Undo.EnableUndoCapturing();
        RaisePropertyChanged(nameof(IsCapturingUndoHistory));
    }

    public void DisableUndoCapturing()
    {
        Undo.DisableUndoCapturing();
        RaisePropertyChanged(nameof(IsCapturingUndoHistory));
    }

    /// <summary>
    /// Groups the edits up to EndBatchUpdates into one undo step. Without requireFlush they join the
    /// current step instead of starting a new one; a non-legacy batch is not nested in an open one,
    /// so its single EndBatchUpdates closes the batch.
    /// </summary>
    public void BeginBatchUpdates(bool requireFlush = true, bool isLegacy = true)
    {
        Undo.BeginBatchUpdates(patchCurrentRevision: !requireFlush, disallowNesting: !isLegacy);
    }

    public void EndBatchUpdates()
    {
        Undo.EndBatchUpdates();
    }

    #endregion

    /// <summary>
    /// Tells the listeners that the configuration now matches what was loaded or sent.
    /// </summary>
    public override void AcceptChanges()
    {
        base.AcceptChanges();
        Messenger?.Publish(new ConfigurationAcceptChangesMesssage(this));
    }
}
