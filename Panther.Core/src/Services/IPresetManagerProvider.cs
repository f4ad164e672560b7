/*
 * Contract for storyboard presets held in an observable collection, with Initialise and CleanUp
 * around calls that create, save, copy, update, delete, take and put storyboards, revert keyframe
 * properties, and check for or remove canvas windows used by storyboards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

using Panther.Core.Model;

namespace Panther.Core.Services
{
    public interface IPresetManagerProvider
    {
        void Initialise();

        void CleanUp();

        ObservableCollection<Storyboard> Storyboards { get; }

        void UpdateItems(Storyboard storyboard, bool autoAccept = true);

        /// <summary>
        /// Takes the action to run as a Func&lt;Task&gt; and reports the outcome as a bool.
        /// </summary>
        Task<bool> TakeRequiredAsync(Func<Task> takeAction);

        Task TakeConfiguration();

        Task UpdateStoryboardAsync(Storyboard sb, string name, double duration);

        Task DeleteStoryboard(Storyboard storyboard);

        Task TakeStoryboardAsync(Storyboard storyboard);

        Task LocalTakeStoryboardAsync(Storyboard storyboard);

        /// <summary>
        /// Synchronous counterpart of SaveStoryboardAsync with the same parameters; isLayoutOnly
        /// defaults to false in both.
        /// </summary>
        void CreateStoryboard(Storyboard sb, Canvas canvas, string name, double duration, IEnumerable<Window> windows, bool isLayoutOnly = false);

        Task SaveStoryboardAsync(Storyboard sb, Canvas canvas, string name, double duration, IEnumerable<Window> windows, bool isLayoutOnly = false);

        void AddKeyframesForWindow(Storyboard sb, double duration, bool isLayoutOnly, Window item);

        Task CopyStoryboardAsync(Storyboard sourceStoryboard);

        void RevertStoryboardKeyframeProperties(Storyboard storyBoard);

        Task<bool> CheckIfWindowsAreInStoryboardsAsync(Canvas canvas, IEnumerable<Window> windows);

        Task RemoveWindowsFromStoryboardsAsync(Canvas canvas, IEnumerable<Window> windows);

        Task PutStoryboardAsync(Storyboard storyboard);

        /// <summary>
        /// Overload taking a list, so several storyboards go through one call.
        /// </summary>
        Task PutStoryboardAsync(IList<Storyboard> storyboards);
    }
}
