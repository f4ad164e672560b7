/*
 * Add/edit form for a synchronized group name. The name must be unique among the names the caller
 * passes to Create and usable as a file name. The Name setter runs its checks in order, records
 * only the first failure (or clears the error), and raises changes so the accept button re-reads
 * HasErrors. Create seeds an empty name, so the form opens with a blank-field error. Accept and
 * cancel log a usage event with mode and name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

using Panther.Core.Model;
using Panther.Core.Resources;

namespace Panther.Core.ViewModels.Dialogs
{
    public class AddEditSyncGroupDialogViewModel : MessageDialogViewModel
    {
        public const int NameMaxByteLength = 64;

        public bool Editing { get; private set; }

        /// <summary>
        /// Create must set this before any non-blank Name is assigned, since the setter calls
        /// Contains on it.
        /// </summary>
        public List<string> ExistingSyncGroupNames { get; private set; }

        private string _name;

        public string Name
        {
            get => _name;
            set
            {
                _name = value;

                if (string.IsNullOrWhiteSpace(_name))
                {
                    AddError(string.Format(LocalStrings.Error_FieldCanNotBeBlank, "Name"),
                        nameof(Name));
                }
                else if (ExistingSyncGroupNames.Contains(value))
                {
                    AddError("Name already exists.", nameof(Name));
                }
                else if (System.Text.Encoding.UTF8.GetByteCount(_name) > NameMaxByteLength)
                {
                    AddError(string.Format("{0} is exceeding the maximum length.", "Name"),
                        nameof(Name));
                }
                else if (value.Contains("\""))
                {
                    AddError(string.Format("{0} cannot contain a quote.", "Name"),
                        nameof(Name));
                }
                else if (value.IndexOfAny(Path.GetInvalidFileNameChars()) != -1 || value.IndexOfAny(Path.GetInvalidPathChars()) != -1)
                {
                    AddError(string.Format("{0} has invalid characters.", "Name"),
                        nameof(Name));
                }
                else
                {
                    RemoveError(nameof(Name));
                }

                RaisePropertyChanged(nameof(Name));
                RaisePropertyChanged(nameof(CanExecuteAffirmative));
            }
        }

        public string _errorMessage;
        public string ErrorMessage
        {
            get => _errorMessage;
            set
            {
                _errorMessage = value;
                RaisePropertyChanged(nameof(ErrorMessage));
            }
        }

        public void Create(bool editing, List<string> existingSyncGroupNames)
        {
            Editing = editing;
            // This is assigned before Name is reset; the empty value stops at the blank check and
            // never reaches Contains.
            ExistingSyncGroupNames = existingSyncGroupNames;
            Title = editing ? "Edit synchronized group" : "Add new synchronized group";
            Name = "";
            ButtonOptions = MessageDialogOptions.AffirmativeAndNegative;
        }

        public override string AffirmativeButtonText
        {
            get
            {
                if (!Editing)
                {
                    return "Add synchronized group";
                }
                else
                {
                    return "Save";
                }
            }
        }

        /// <summary>
        /// Backs CanExecuteAffirmative and is true only while no property has a recorded error.
        /// </summary>
        public bool CanExecuteAccept => !HasErrors;

        public override bool CanExecuteAffirmative => CanExecuteAccept;

        protected override Task OnAffirmativeAsync()
        {
            UsageReporting.ReportUsage(nameof(AddEditSyncGroupDialogViewModel) + "_Accept", $"{Editing} {Name}");
            return base.OnAffirmativeAsync();
        }

        protected override Task OnNegativeAsync()
        {
            UsageReporting.ReportUsage(nameof(AddEditSyncGroupDialogViewModel) + "_Cancel", $"{Editing} {Name}");
            return base.OnNegativeAsync();
        }
    }
}
