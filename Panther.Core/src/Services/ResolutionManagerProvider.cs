/*
 * Supplies resolution rules and dialog helpers for the output resolution editor, with defaults
 * that a device-specific subclass overrides. Construction subscribes to configuration-load
 * completion. Only after a load completes does it subscribe to resolution property changes, and
 * each such change regenerates the output frame-rate list for the changed resolution's
 * configuration. CleanUp drops both subscriptions.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Devices.Fixers;
using Panther.Core.DeviceDiscovery.ViewModels;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.MVVM;
using Panther.Core.Providers;
using Panther.Core.ResolutionEditor.ViewModels.Timing;
using Panther.Core.TimingFormulas;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.Core.Services
{
	public class ResolutionManagerProvider : ObservableObject, IResolutionManagerProvider
	{
		private MvxSubscriptionToken _configurationLoadCompletedMessageToken;
		private MvxSubscriptionToken _resolutionPropertyChangedMessageToken;

		[MvxInject]
		public IInteractionService InteractionService { get; set; }
		[MvxInject]
		public IMvxMessenger Messenger { get; set; }

		public ResolutionManagerProvider(IMvxMessenger messenger)
		{
			Messenger = messenger;
			Initialise();
		}

		public void Initialise()
		{
			_configurationLoadCompletedMessageToken = Messenger?.Subscribe<ConfigurationLoadCompletedMessage>(OnConfigurationLoadCompleted);
		}

		public void CleanUp()
		{
			Messenger?.UnsubscribeGuarded(ref _configurationLoadCompletedMessageToken);
			Messenger?.UnsubscribeGuarded(ref _resolutionPropertyChangedMessageToken);
		}

		/// <summary>
		/// Each completed load subscribes again and replaces the stored token, so CleanUp
		/// unsubscribes only the most recent resolution subscription.
		/// </summary>
		private void OnConfigurationLoadCompleted(ConfigurationLoadCompletedMessage obj)
		{
			_resolutionPropertyChangedMessageToken = Messenger?.Subscribe<ResolutionPropertyChangedMessage>(OnResolutionPropertyChanged);
		}

		/// <summary>
		/// Only messages whose sender is a Resolution trigger a rebuild; all others are ignored.
		/// </summary>
		private void OnResolutionPropertyChanged(ResolutionPropertyChangedMessage obj)
		{
			if (obj.Sender is Resolution r)
			{
				var genOutFrmR = new GenerateListOfOutputFrameRates(r.Configuration);
				genOutFrmR.Apply();
			}
		}

		public async Task ShowAdvancedResolutionEditor()
		{
			// The using block disposes the dialog view model once the dialog closes, whatever the
			// result.
			using (var dvm = ObjectCreator.CreateAndStart<ResolutionEditorDialogViewModel>(null))
			{
				await InteractionService.ShowContentDialogAsync(dvm);
			}
		}

		public async Task ShowAddNewResolutionEditor(VideoOutputConnector connector, int width, int height)
		{
			// The call is awaited, so this task finishes after the dialog closes.
			await ShowAddNewResolutionEditor(connector, width, height, (dvm) => { connector.Resolution = dvm.Resolution; });
		}

		/// <summary>
		/// Presets the dialog with the requested size and with a vertical frequency snapped to one
		/// the dialog supports, treating a connector rate of 0 as 60.
		/// </summary>
		public async Task ShowAddNewResolutionEditor(VideoOutputConnector connector, int width, int height, Action<AddNewResolutionDialogViewModel> updateAction)
		{
			using (var dvm = ObjectCreator.CreateAndStart<AddNewResolutionDialogViewModel>(true, connector, null, true))
			{
				dvm.HorizontalPixels = width;
				dvm.VerticalLines = height;
				var vFreqInConnector = connector.Layout.FrameRateObject.VFrequency;
				dvm.VerticalFrequency = dvm.FindNearestSupportedVerticalFrequency(vFreqInConnector == 0 ? 60 : vFreqInConnector);

				var result = await InteractionService.ShowContentDialogAsync(dvm);
				// Anything other than a Negative result (Cancel or Escape), such as selecting an
				// existing resolution, applies the dialog's resolution.
				if (result != MessageDialogButtons.Negative)
				{
					updateAction(dvm);
				}
			}
		}

		/// <summary>
		/// Returns the supported entry with the smallest absolute distance, and because OrderBy is
		/// stable, ties go to the earlier array entry. With VWP2's {60, 59.94, 50}, an input of 55
		/// gives distances 5, 4.94 and 5, so the result is 59.94. The base class leaves the array
		/// null, so this needs a subclass that supplies one, and an empty array makes First throw
		/// InvalidOperationException.
		/// </summary>
		public double FindNearestSupportedVerticalFrequency(double frequencies)
		{
			return SupportedVerticalFrequencies.OrderBy(f => Math.Abs(f - frequencies)).First();
		}

		/// <summary>
		/// The base class gives null arrays and zero limits, and subclasses supply the real values.
		/// </summary>
		public virtual double[] SupportedVerticalFrequencies { get; }

		public virtual int[] Supported2KOutputPixelClocks { get; }

		public virtual int[] Supported4KOutputPixelClocks { get; }

		public virtual int Max2KOutputActiveVertical { get; }

		public virtual int Max4KOutputActiveVertical { get; }

		/// <summary>
		/// The factory and filter methods below throw NotSupportedException here and only work on a
		/// subclass that overrides them.
		/// </summary>
		public virtual bool SupportsCustomOutputResolutions => false;

		public virtual LEDTimingViewModel CreateLEDOutputTimingViewModel(Resolution resolution)
		{
			throw new NotSupportedException();
		}

		public virtual LEDOutputTimingFormula CreateLEDOutputTimingFormula(int horizontalPixels, int verticalLines, double verticalFrequency, ScanType scanType, bool supportOutputRotation, string origin, bool support4KOutput)
		{
			throw new NotSupportedException();
		}

		public virtual bool IsSupportedCEAResolutionFilter(Resolution r)
		{
			throw new NotSupportedException();
		}

		public virtual bool IsSupportedDMTResolutionFilter(Resolution r)
		{
			throw new NotSupportedException();
		}
	}
}
