/*
 * Backs a dialog that asks for a file system item name, validating on each assignment to Name and
 * finishing with Accepted or Cancel. The Name setter records one error under the key Name, then
 * raises changes for Name and CanExecuteAccept so the Accept command follows validation. Create
 * sets Name to an empty string, which records the blank-name error at once.
 */
using System.IO;
using System.Text;

namespace Panther.Core.ViewModels.Dialogs
{
	public class FileSystenItemDialogViewModel : BaseDialogViewModel<FileSystenItemDialogButtons>
	{
		/// <summary>
		/// Both limits count UTF-8 bytes, not characters, so é uses two.
		/// </summary>
		public const int PathMaxByteLength = 480;
		public const int NameMaxByteLength = 255;
		
		public bool DestructiveAffirmative { get; set; }
		public string Message { get; set; } = "";
		public string OriginalPath { get; set; } = "";
		public string Path { get; set; } = "";
		public string ConditionMessage { get; set; } = "";

		private string _name;
		public string Name
		{
			get => _name;
			set
			{
				_name = value;
				
				// Length checks include OriginalPath's extension: Name "report" with OriginalPath
				// "a/b.txt" measures "report.txt", 10 bytes, and with Path "docs" the path check
				// measures "docs/report.txt", 15 bytes.
				var fullName = _name + System.IO.Path.GetExtension(OriginalPath);

				// The else-if chain reports only the first failing rule; a null value stops here,
				// before Contains runs.
				if (string.IsNullOrWhiteSpace(_name))
				{
					AddError(string.Format(Resources.LocalStrings.Error_FieldCanNotBeBlank, "Name"),
						"Name");
				}
				else if (Encoding.UTF8.GetByteCount(fullName) > NameMaxByteLength)
				{
					AddError(string.Format("{0} is exceeding the maximum name length.", "Name"),
						"Name");
				}
				else if (Encoding.UTF8.GetByteCount(this.Path + "/" + fullName) > PathMaxByteLength)
				{
					AddError(string.Format("{0} is exceeding the maximum path length.", "Name"),
						"Name");
				}
				else if (value.Contains("\""))
				{
					AddError(string.Format("{0} cannot contain a quote.", "Name"),
						"Name");
				}
				else if (value.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) != -1 ||
				    value.IndexOfAny(System.IO.Path.GetInvalidPathChars()) != -1)
				{
					AddError(string.Format("{0} has invalid characters.", "Name"),
						"Name");
				}
				else
				{
					RemoveError("Name");
				}
				
				RaisePropertyChanged("Name");
				RaisePropertyChanged("CanExecuteAccept");
              }
		}

		public string _errorMessage;

		public string ErrorMessage
		{
			get { return _errorMessage; }
			set
			{
				_errorMessage = value;
				RaisePropertyChanged("ErrorMessage");
			}
		}

		public void Create()
		{
            Name = "";
		}

		public bool CanExecuteAccept => !HasErrors;

		[WCCommand("Accept", nameof(CanExecuteAccept))]
		public void Accept()
		{
			UsageReporting.ReportUsage("CreateFolderDialogViewModel_" + nameof(Accept), Path + " " + Name);

			Completed(FileSystenItemDialogButtons.Accepted);
		}

		[WCCommand("Cancel")]
		public void Cancel()
		{
			UsageReporting.ReportUsage("CreateFolderDialogViewModel_" + nameof(Cancel), Path + " " + Name);

			Completed(FileSystenItemDialogButtons.Cancel);
		}
	}
}
