/*
 * Walks the user through assigning a source window to each active region of a storyboard preset,
 * then sends the assignments to the device. Create collects regions whose status is On into
 * Regions, wraps each configured window in a SourceVieWModel, and makes the first region current.
 * Each SelectSource call writes the chosen window's letter into the current region and advances;
 * after the last region HasFinished becomes true, which enables Accept. AcceptAsync sends
 * Assigments, one letter per region in order, for the storyboard's number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Devices.Controllers;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.MVVM;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Dashboard;
using Panther.Core.ViewModels.MWP;

namespace Panther.Core.ViewModels.Dialogs
{
	public class MWPMeetingCustomisePresetDialogViewModel : BaseDialogViewModel<MWPMeetingCustomisePresetDialogButtons>
	{
		public class SourceVieWModel : MWPMeetingWindowViewModel
		{
			private bool _isAssigned;

			public bool IsAssigned
			{
				get { return _isAssigned; }
				set
				{
					_isAssigned = value;
					RaisePropertyChanged("IsAssigned");
				}
			}


			public MWPMeetingCustomisePresetDialogViewModel Parent { get; set; }

			[WCCommand("SelectSource")]
			public void SelectSource()
			{
				Parent.SelectSource(this);
			}
		}

		public class PresetRegion : MvxModel
		{
			public string _source; 
			public StoryboardRegion Region { get; set; }

			public string Source
			{
				get { return _source; }
				set
				{
					_source = value;
					RaisePropertyChanged("Source"); 
				}
			}

			private bool _isSelected;

			public bool IsSelected
			{
				get { return _isSelected; }
				set
				{
					_isSelected = value;
					RaisePropertyChanged("IsSelected");
				}
			}
		}

		public List<PresetRegion> Regions { get; set; } = new List<PresetRegion>();

		public List<SourceVieWModel> Sources { get; set; } = new List<SourceVieWModel>();

		public MWPMeetingCustomisePresetDialogViewModel()
		{
			Settings.AffirmativeButtonText = "Update preset";
		}

		[MvxInject]
		public IMWPMeetingService MeetingService { get; set; }

		public string[] Assigments
		{
			// Order follows Regions, so the device receives one entry per On region in storyboard
			// order; a region not yet assigned contributes null.
			get { return Regions.Select(sr => sr.Source).ToArray(); }
		}
		
		public void Create(Storyboard storyboard)
		{
			Storyboard = storyboard;
			Title = $"Customize preset {storyboard.Number}";

			foreach (var region in storyboard.Regions.Where(r => r.Status == RegionStatus.On))
			{
                Regions.Add(ObjectCreator.Create<PresetRegion>(new { Region = region }));
			}
			
			foreach (var window in storyboard.Configuration.Windows)
			{
                Sources.Add(ObjectCreator.CreateAndStart<SourceVieWModel>(new { Window = window, Parent = this }));
			}

			// Last throws if the configuration has no windows, and First on the next line throws
			// if no region is On.
			SelectSourceMessage = "Select source A to " + storyboard.Configuration.Windows.Last().Number.ToLetter();
			CurrentRegion = Regions.First();
        }

		protected override void OnDisposeManaged()
		{
			base.OnDisposeManaged();
			
			foreach (var source in Sources)
			{
				source.Dispose();
			}

			Sources.Clear();
			Sources = null;
		}

		
		public Storyboard Storyboard { get; set; }
		public string SelectSourceMessage { get; set; }

		public bool _hasFinished;

		public bool HasFinished
		{
			get { return _hasFinished; }
			set
			{
				_hasFinished = value;
				RaisePropertyChanged("HasFinished");
				RaisePropertyChanged("CanExecuteAccept");
			}
		}


		[WCCommand("Accept", nameof(CanExecuteAccept))]
		public async Task AcceptAsync()
		{
			UsageReporting.ReportUsage(nameof(MWPMeetingCustomisePresetDialogViewModel) + "_Accept", "");

			try
			{
				await DeviceManagerService.DeviceContext.State.MWPMCustomizePresetAsync(Storyboard.Number, Assigments);

				Completed(MWPMeetingCustomisePresetDialogButtons.Accepted);
			}
			catch (CustomisePresetInProgressException)
			{
				await InteractionService.ShowContentDialogAsync("Device busy", "Your're using the buttons of the front panel to customize a preset.\nWhile you're doing that, you can't customize this preset at the same time.\n\nTry again later.", MessageDialogOptions.Affirmative, new DialogSettings { AffirmativeButtonText = "Dismiss" });
			}
		}


		public bool CanExecuteAccept => HasFinished;

		[WCCommand("Cancel")]
		public void Cancel()
		{
			UsageReporting.ReportUsage(nameof(MWPMeetingCustomisePresetDialogViewModel) + "_" + nameof(Cancel), "");

			Completed(MWPMeetingCustomisePresetDialogButtons.Cancel);
		}

		void SelectSource(SourceVieWModel source)
        {
			// Once the last region is filled CurrentRegion stays null, so further source clicks
			// change nothing.
			if (CurrentRegion == null)
			{
				return;
			}

			source.IsAssigned = true;
			CurrentRegion.Source = source.Window.Number.ToLetter();
			
			// Checking for the last region first keeps the advance below from running off the end,
			// where First would throw.
			if (CurrentRegion == Regions.Last())
			{
				CurrentRegion = null;
				HasFinished = true;
			}
			else
			{
				// Finds the region after the current one by reference: with regions R1, R2, R3 and
				// R2 current, SkipWhile drops R1, Skip(1) drops R2, and First returns R3.
				CurrentRegion = Regions.SkipWhile(r => r != CurrentRegion).Skip(1).First();
			}
        }

		public PresetRegion _currentRegion;

		public PresetRegion CurrentRegion
		{
			get => _currentRegion;
			// Clearing the old region's IsSelected before marking the new one keeps at most one
			// region highlighted; setting null just clears it.
			set
			{
				if (_currentRegion != null)
				{
					_currentRegion.IsSelected = false;
				}

				_currentRegion = value;

				if (_currentRegion != null)
				{
					_currentRegion.IsSelected = true;
				}

				RaisePropertyChanged("CurrentRegion");
			}
		}
	}
}
