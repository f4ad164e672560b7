namespace Panther.Core.MVVM
{
    public interface IUndoable
    {
        /// <summary>
        /// Undo and redo move to the given revision number.
        /// </summary>
        void Undo(int revision);
        void Redo(int revision);

        /// <summary>
        /// Clear the redo stack (all possible entries past the current revision are removed).
        /// </summary>
        void ClearRedo();
    }
}
