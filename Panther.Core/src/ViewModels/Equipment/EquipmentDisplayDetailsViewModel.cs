/*
 * Backs the add or edit dialog for one display. Create attaches an EquipmentDisplay and subscribes
 * to its error and property-change events. The colour properties work out what the chosen video
 * interface allows, and Save hands the item to the equipment manager. When ColourRange or
 * VideoInterface changes on the item, ApplyColourRules re-raises both supported lists and moves
 * any value that is no longer offered back to the first allowed one. The resolution commands open
 * further dialogs and then re-raise Resolutions so bindings re-read the configuration.
 * OnDisposeManaged detaches the handlers that Create attached.
 */
using MvvmCross;
using Panther.Core.Model;
using Panther.Core.Model.Equipment;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Equipment
{
    public class EquipmentDisplayDetailsViewModel : MessageDialogViewModel
    {
        public List<Resolution> Resolutions
        {
            get
            {
                // Rebuilt on every read from the configuration, keeping only output-capable
                // resolutions with a positive PixelClock, so raising Resolutions is what makes
                // views pick up added or edited entries.
                return ConfigurationService.Configuration.Resources.Resolutions
                    .Where(r => r.Availability.HasFlag(ResolutionAvailability.Output) && r.PixelClock > 0)
                    .ToList();
            }
        }

        public EquipmentDisplay Item { get; set; }

        public void Create(EquipmentDisplay display)
        {
            Title = LocalStrings.AddDisplay_Title;

            ButtonOptions = MessageDialogOptions.AffirmativeAndNegative;

            Item = display;

            // Only new display has the PreviousEquipment same as the EquipmentName
            // Edit display will have a PreviousEquipmentName.
            if (!display.IsNewEquipment)
                Item.PreviousEquipmentName = display.DeviceName;

            // Validation changes re-evaluate whether Save can run; property changes feed the
            // colour rules.
            Item.ErrorsChanged += SyncErrors;
            Item.PropertyChanged += ItemPropertyChanged;
        }
        
        private void ItemPropertyChanged(object s, PropertyChangedEventArgs e)
        {
            // Only these two properties affect the allowed colour lists, so every other property
            // change is ignored.
            switch (e.PropertyName)
            {
                case nameof(Item.ColourRange):
                case nameof(Item.VideoInterface):
                    ApplyColourRules();
                    break;
            }
        }

        private void SyncErrors(object s, DataErrorsChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(CanExecuteAffirmative));
        }

        /// <summary>
        /// Example: an HDMI item on HDR10_YCCL_2020 with s422_10 switched to SDI gets only
        /// SDR_YCCL_709 and s422_10 offered, so ColourRange is reset and the sampling is kept.
        /// </summary>
        private void ApplyColourRules()
        {
            RaisePropertyChanged(nameof(SupportedColourRanges));
            RaisePropertyChanged(nameof(SupportedColourSampling));

            // The range is fixed before the sampling is checked, because on HDMI the sampling list
            // is derived from the current ColourRange.
            if (!SupportedColourRanges.Contains(Item.ColourRange))
            {
                // If the item raises PropertyChanged for this assignment, ApplyColourRules runs
                // again, and on that pass the range is already supported.
                Item.ColourRange = SupportedColourRanges.First();
            }

            if (!SupportedColourSampling.Contains(Item.ColourSampling))
            {
                Item.ColourSampling = SupportedColourSampling.First();
            }
        }

        public ColourScale[] SupportedColourRanges
        {
            get
            {
				// HDMI offers five scales; SDI and any other interface offer only SDR_YCCL_709,
				// which is also the fallback chosen by ApplyColourRules.
				return Item.VideoInterface switch
				{
					VideoInterface.HDMI => [ColourScale.SDR_YCCL_709, ColourScale.SDR_RGBL_709, ColourScale.SDR_RGBF_709, ColourScale.HDR10_YCCL_2020, ColourScale.HLG_YCCL_2020],
					VideoInterface.SDI => [ColourScale.SDR_YCCL_709],
					_ => [ColourScale.SDR_YCCL_709],
				};
            }
        }

        public ColourSampling[] SupportedColourSampling
        {
            get
            {
                // Only on HDMI does the sampling depend on the colour range; SDI allows 4:2:2
                // 10-bit alone and other interfaces allow both samplings.
                return Item.VideoInterface switch
                {
                    VideoInterface.HDMI => GetSupportedColourSamplingForHdmiColourScale(Item.ColourRange),
                    VideoInterface.SDI => [ColourSampling.s422_10],
                    _ => [ColourSampling.s422_10, ColourSampling.s444_8],
                };
            }
        }

        private ColourSampling[] GetSupportedColourSamplingForHdmiColourScale(ColourScale colourScale)
        {
			// Limited YCC 601 and 709 allow both samplings, RGB 709 allows only s444_8, the 2020
			// HDR and HLG scales allow only s422_10, and Auto, the plain RGB and YUV scales and
			// unknown values give null.
			return colourScale switch
			{
				ColourScale.Auto => null,
				ColourScale.RGB => null,
				ColourScale.YUV_601 => null,
				ColourScale.YUV_709 => null,
				ColourScale.SDR_YCCL_601 => [ColourSampling.s422_10, ColourSampling.s444_8],
				ColourScale.SDR_YCCL_709 => [ColourSampling.s422_10, ColourSampling.s444_8],
				ColourScale.SDR_RGBL_709 => [ColourSampling.s444_8],
				ColourScale.SDR_RGBF_709 => [ColourSampling.s444_8],
				ColourScale.HLG_YCCL_2020 => [ColourSampling.s422_10],
				ColourScale.HDR10_YCCL_2020 => [ColourSampling.s422_10],
				_ => null,
			};
        }

        protected override void OnDisposeManaged()
        {
            // Removes the handlers attached in Create so the item's events no longer reference
            // this view model.
            Item.ErrorsChanged -= SyncErrors;
            Item.PropertyChanged -= ItemPropertyChanged;

            base.OnDisposeManaged();
        }

        public VideoInterface[] VideoInterfaces
        {
            get
            {
                // A new two-entry array on every read, matching the interfaces handled by the
                // colour rules.
                return new VideoInterface[]
                {
                    VideoInterface.HDMI,
                    VideoInterface.SDI
                };
            }
        }

        public override string AffirmativeButtonText => LocalStrings.Save;

        /// <summary>
        /// Recomputed when the item raises ErrorsChanged, through SyncErrors.
        /// </summary>
        public override bool CanExecuteAffirmative => !Item.HasErrors;

        protected override Task OnAffirmativeAsync()
        {
            // A null DeviceName is reported as an empty string; the item is then added before the
            // base handler runs.
            UsageReporting.ReportUsage("Equipment_Display_Save", Item.DeviceName ?? "");
            EquipmentManagerService.AddDisplay(Item);

            return base.OnAffirmativeAsync();
        }

        protected override Task OnNegativeAsync()
        {
            UsageReporting.ReportUsage("Equipment_Display_Cancel", Item.DeviceName ?? "");
            return base.OnNegativeAsync();
        }

        [WCCommand]
        public async Task ShowAddNewResolution()
        {
            try
            {
                UsageReporting.ReportUsage("Equipment_Display_ShowAddNewResolution", Item.DeviceName ?? "");

                // Create a dialog VM
                using var dvm = ObjectCreator.CreateAndStart<AddNewResolutionDialogViewModel>(true, (VideoOutputConnector)null, (Resolution)null, false);

                // Any result other than Negative counts as accepted.
                var result = await InteractionService.ShowContentDialogAsync(dvm);

                // unless declined, refresh the list and select the new resolution
                if (result != MessageDialogButtons.Negative)
                {
                    // Resolutions is re-raised before the selection so the new resolution is
                    // already in the bound list when it is selected.
                    RaisePropertyChanged(nameof(Resolutions));

					Item.SelectedResolution = dvm.Resolution;
                    UsageReporting.ReportUsage("Equipment_Display_ShowAddNewResolution_Set", $"{Item.DeviceName} {dvm.Resolution}");
                }
            }
            catch
            {
            }
        }

        [WCCommand]
        public async Task ShowResolutionEditor()
        {
            try
            {
                UsageReporting.ReportUsage("Equipment_ShowResolutionEditor", Item.DeviceName ?? "");

                // The editor can change the configured resolutions, so the list is re-raised once
                // it returns; an exception skips that refresh.
                await Mvx.IoCProvider.Resolve<IResolutionManagerProvider>().ShowAdvancedResolutionEditor(); 
                
                RaisePropertyChanged(nameof(Resolutions));
            }
            catch
            {
            }
        }
    }
}
