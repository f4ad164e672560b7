using MvvmCross.Plugin.Messenger;

namespace Panther.Core.Devices
{
    /// <summary>
    /// Published by the undo manager after an undo or a redo, with the revision it reached.
    /// </summary>
    public class UndoRedoCompleteMessage : MvxMessage
    {
        public UndoRedoCompleteMessage(object sender, int revision) : base(sender)
        {
            Revision = revision;
        }

        public int Revision { get; }
    }

    /// <summary>
    /// Published when a new edit drops the redo list: revisions above Revision are gone.
    /// </summary>
    public class ClearRedoMessage : MvxMessage
    {
        public ClearRedoMessage(object sender, int revision) : base(sender)
        {
            Revision = revision;
        }

        public int Revision { get; }
    }
}
