/*
 * Undo/redo contract: actions are registered as Func<Task>, and undo or redo moves to a given
 * revision number.
 */
using System;
using System.Threading.Tasks;

namespace Panther.Core.Services
{
    public interface IUndoRedoProvider
    {
        void Initialise();

        void CleanUp();

        void RegisterUndoRedoAction(Func<Task> action);

        Task UndoAsync(int newRevision);

        Task RedoAsync(int newRevision);

        void ShowPresetUpdatedMessage();
    }
}
