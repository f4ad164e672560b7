/*
 * Contract for a label manager with Initialise and CleanUp calls, creating labels and their view
 * models, saving and deleting labels, counting window use and next numbers, and flags for 4K, 1K
 * and timecode label availability.
 */
using System.Threading.Tasks;

using Panther.Core.Model;
using Panther.Core.ViewModels;

namespace Panther.Core.Services
{
    public interface ILabelManagerProvider
    {
        void Initialise();

        void CleanUp();

        LabelViewModel CreateLabelViewModel(LabelType labelType, object initObject);

        /// <summary>
        /// All three optional flags default to false, so a plain call saves without 4K, editing or
        /// forced apply.
        /// </summary>
        Task<bool> SaveLabelAsync(Label label, bool use4KLabel = false, bool isEditing = false, bool forceApply = false);

        Label CreateLabel(LabelType labelType);

        Task<bool> DeleteLabel(Label label);

        int LabelUsedByWindowsCount(Label label);

        int NextLabelNumberByLabelType(Label label);

        Label GetTimeCodeLabel();

        (int width, int height) GetTimeCodeLabelWindowSize(double aspectRatio);

        bool HasAvailable4KLabels { get; }

        bool HasAvailable1KLabels { get; }

        bool HasAnyLabelsAvailable { get; }

        bool HasTimecodeLabel { get; }
    }
}
