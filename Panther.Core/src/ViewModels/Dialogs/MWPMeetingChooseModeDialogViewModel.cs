/*
 * Drives a dialog for picking the device's operating mode, Classic or Dynamic. Create builds one
 * ModeViewModel per mode, each pointing back to this dialog, and preselects the one matching the
 * current mode. Tapping a mode runs its ChooseMode, which only moves the parent's selection.
 * SelectedOperatingMode reports the mode of whichever item is selected.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.ViewModels.MWP;

namespace Panther.Core.ViewModels.Dialogs
{
	public class MWPMeetingChooseModeDialogViewModel : BaseDialogViewModel<MWPMeetingChooseOperationModeDialogButtons>
	{
		public OperatingMode CurrentOperatingMode { get; private set; }

		public OperatingMode SelectedOperatingMode
		{
			// Reads through SelectedModeViewModel, so it throws until Create has set a selection.
			get { return SelectedModeViewModel.Mode; }
		}

		private ObservableCollection<ModeViewModel> _modeViewModels;
		public ObservableCollection<ModeViewModel> ModeViewModels { get { return _modeViewModels;  } 
			set
			{
                _modeViewModels = value;
				RaisePropertyChanged("ModeViewModels");
			}
		}

		private ModeViewModel _selectedModeViewModel;
		public ModeViewModel SelectedModeViewModel { get { return _selectedModeViewModel;  } 
			set
			{
                _selectedModeViewModel = value;
				RaisePropertyChanged("SelectedModeViewModel");
			}
		}
		
		public MWPMeetingChooseModeDialogViewModel()
        {
			Settings.AffirmativeButtonText = "Confirm";

			ShowHelp = true;
		}

		public string Message { get; set; } = "";

		public void Create(OperatingMode currentOperatingMode)
		{
			// Create sets the help page, mode items and title; the constructor only sets the
			// button text and help flag.
			HelpPagePath = ProductService.Product.VisitHelpChooseOperatingMode;

			CurrentOperatingMode = currentOperatingMode;

			// RequiresRestart is empty only for the current mode: with currentOperatingMode
			// Classic, Classic gets "" and Dynamic gets "Requires restart", and the reverse when
			// it is Dynamic.
			ModeViewModels = new ObservableCollection<ModeViewModel>
			{
				ObjectCreator.CreateAndStart<ModeViewModel>(new
				{
					Title = "Classic mode",
					Description = "Classic mode gives you more control. Use classic mode for activities like broadcast management and medical applications.",
					Mode = OperatingMode.Classic,
					RequiresRestart = currentOperatingMode == OperatingMode.Classic ? "" : "Requires restart",
					Parent = this
				}),
				ObjectCreator.CreateAndStart<ModeViewModel>(new
				{
					Title = "Dynamic mode",
					Description = "Dynamic mode is simpler and more functions are automated. Use dynamic mode for activities like running meetings and lecture theatres, and for security monitoring.",
					Mode = OperatingMode.Dynamic,
					RequiresRestart = currentOperatingMode != OperatingMode.Dynamic ? "Requires restart" : "",
					Parent = this
				})
			};

			// First throws if currentOperatingMode is neither Classic nor Dynamic, since no item
			// would match.
			SelectedModeViewModel = ModeViewModels.First(m => m.Mode == currentOperatingMode);

			Title = $"Choose your operating mode";
		}

		[WCCommand("Accept", "CanExecuteAccept")]
		public void Accept()
		{
			UsageReporting.ReportUsage(nameof(MWPMeetingChooseModeDialogViewModel) + "_" + nameof(Accept), "");

			Completed(MWPMeetingChooseOperationModeDialogButtons.Accepted);
		}

		[WCCommand("Cancel")]
		public void Cancel()
		{
			UsageReporting.ReportUsage(nameof(MWPMeetingChooseModeDialogViewModel) + "_" + nameof(Cancel), "");

			Completed(MWPMeetingChooseOperationModeDialogButtons.Cancel);
		}

	}

	/// <summary>
	/// One selectable mode in the dialog; Parent must be set, as Create does, before ChooseMode
	/// runs.
	/// </summary>
	public class ModeViewModel : BaseViewModel
	{
		public string Title { get; set; }
		public string Description { get; set; }
		public string RequiresRestart { get; set; }
		public OperatingMode Mode { get; set; }
		public MWPMeetingChooseModeDialogViewModel Parent { get; set; }

		[WCCommand("ChooseMode")]
		public void ChooseMode()
		{
			UsageReporting.ReportUsage(nameof(MWPMeetingChooseModeDialogViewModel) + "_" + nameof(ChooseMode), $"{Mode}");

			// Selection lives on the parent, so choosing an item replaces the previous choice.
			Parent.SelectedModeViewModel = this;
		}
	}
}
