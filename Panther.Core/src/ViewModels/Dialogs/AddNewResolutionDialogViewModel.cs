/*
 * Builds an output custom resolution from width, height, refresh rate, scan type, rotation support
 * and a 2K/4K target. Each input setter runs InputsChanged, which checks the size limits and then
 * picks a result: a configured resolution if one matches, else a CEA timing, else a generated
 * formula. It then shows a matching message and buttons. HasErrors joins the dialog's size errors
 * with the current Resolution's own errors, which the Resolution setter relays through
 * ErrorsChanged. Create must run first. On accept, the values are written into a resolution slot
 * chosen by the caller, a free custom slot or the user.
 */
using System;
using System.Linq;
using MvvmCross.IoC;
using System.Threading.Tasks;
using System.ComponentModel;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.TimingFormulas;

namespace Panther.Core.ViewModels.Dialogs
{
    public class AddNewResolutionDialogViewModel : MessageDialogViewModel
    {
        /// <summary>
        /// Yes adds a width rule to the match test and is passed as a flag to the timing formula.
        /// </summary>
        public enum SupportOutputRotationOptions
        {
            No,
            Yes
        }

        /// <summary>
        /// Filled by MvvmCross property injection; the frequency, pixel clock and maximum height
        /// values come from it.
        /// </summary>
        [MvxInject]
        public IResolutionManagerProvider ResolutionManager { get; set; }
        public VideoOutputConnector Connector { get; private set; }
        public bool AutoSave { get; set; }

        public double FindNearestSupportedVerticalFrequency(double frequencies)
            => ResolutionManager.FindNearestSupportedVerticalFrequency(frequencies);
        public double[] SupportedVerticalFrequencies => ResolutionManager.SupportedVerticalFrequencies;
        /// <summary>
        /// This list depends on the target, so a match that passed for 4K can fail after switching
        /// to 2K.
        /// </summary>
        public int[] SupportedPixelClocks => Target2KOutput
            ? ResolutionManager.Supported2KOutputPixelClocks
            : ResolutionManager.Supported4KOutputPixelClocks;

        public int MinActiveHorizontal => 160;
        public int MinActiveVertical => 32;
        /// <summary>
        /// Width limits are fixed here, while the maximum height comes from the resolution manager;
        /// both follow Target2KOutput.
        /// </summary>
        public int MaxActiveHorizontal => Target2KOutput ? 1920 : 3840;
        public int MaxActiveVertical => Target2KOutput
            ? ResolutionManager.Max2KOutputActiveVertical
            : ResolutionManager.Max4KOutputActiveVertical;

        private bool _target2KOutput = true;
        /// <summary>
        /// Changing the target shifts the width and height maximums and the pixel clock list, so
        /// inputs are rechecked and all properties re-raised.
        /// </summary>
        public bool Target2KOutput
        {
            get => _target2KOutput;
            set
            {
                _target2KOutput = value;
                InputsChanged();
                RaiseAllPropertiesChanged();
            }
        }

        private bool _target4KOutput = true;
        public bool Target4KOutput
        {
            get => _target4KOutput;
            set
            {
                _target4KOutput = value;
                InputsChanged();
                RaiseAllPropertiesChanged();
            }
        }

        /// <summary>
        /// 4K output is allowed only for an HDMI 4K connector or when no connector was given.
        /// </summary>
        public bool Support4KOutputAllowed => Connector is HDMI4KOutputConnector || Connector is null;

        private int _horizontalPixels;
        public int HorizontalPixels
        {
            get => _horizontalPixels;
            set
            {
                // Like the other input setters, this stores the value and reruns the full check
                // and match before raising its own change.
                _horizontalPixels = value;
                InputsChanged();
                RaisePropertyChanged(nameof(HorizontalPixels));
            }
        }

        private int _verticalLines;
        public int VerticalLines
        {
            get => _verticalLines;
            set
            {
                _verticalLines = value;
                InputsChanged();
                RaisePropertyChanged(nameof(VerticalLines));
            }
        }

        private double _verticalFrequency = 60;
        public double VerticalFrequency
        {
            get => _verticalFrequency;
            set
            {
                _verticalFrequency = value;
                InputsChanged();
                RaisePropertyChanged(nameof(VerticalFrequency));
            }
        }

        private ScanType _scanType;
        public ScanType ScanType
        {
            get => _scanType;
            set
            {
                _scanType = value;
                InputsChanged();
                RaisePropertyChanged(nameof(ScanType));
            }
        }

        public string ScanTypeDisplay
        {
            get
            {
                // Any scan type other than interlaced displays as progressive.
                return _scanType == ScanType.i ? ScanTypesDisplay.Interlaced.ToString() : ScanTypesDisplay.Progressive.ToString();
            }

            set
            {
                // Strings matching neither display name are ignored and leave ScanType unchanged.
                if (value == ScanTypesDisplay.Interlaced.ToString())
                {
                    ScanType = ScanType.i;
                    return;
                }

                if (value == ScanTypesDisplay.Progressive.ToString())
                {
                    ScanType = ScanType.p;
                    return;
                }
            }
        }

        private SupportOutputRotationOptions _supportOutputRotation;
        public SupportOutputRotationOptions SupportOutputRotation
        {
            get => _supportOutputRotation;
            set
            {
                _supportOutputRotation = value;
                InputsChanged();
                RaisePropertyChanged(nameof(SupportOutputRotation));
            }
        }

        private EditableProperty _editableProperty;

        public EditableProperty EditableProperties
        {
            get => _editableProperty;
            set
            {
                _editableProperty = value;
                RaisePropertyChanged(nameof(EditableProperties));
            }
        }

        private Resolution _resolution;

        public Resolution Resolution
        {
            get => _resolution;
            set
            {
                // The ErrorsChanged subscription moves from the old object to the new one. The
                // value must be non-null, because the handler is attached without a check.
                if (_resolution is not null)
                    _resolution.ErrorsChanged -= SyncErrors;

                _resolution = value;
                _resolution.ErrorsChanged += SyncErrors;
                RaisePropertyChanged(nameof(Resolution));
            }
        }

        private Resolution _resolutionToUpdate;
        private bool _showSelectExistingResolution;
        public bool ShowSelectExistingResolution
        {
            get => _showSelectExistingResolution;
            set
            {
                _showSelectExistingResolution = value;
                // Drives the first auxiliary ("Select existing resolution") button directly.
                ShowFirstAuxiliary = value;
                RaisePropertyChanged(nameof(ShowSelectExistingResolution));
            }
        }

        private bool _showAddResolution;
        public bool ShowAddResolution
        {
            get => _showAddResolution;
            set
            {
                _showAddResolution = value;
                // Drives the affirmative button directly.
                ShowAffirmative = value;
                RaisePropertyChanged(nameof(ShowAddResolution));
            }
        }

        /// <summary>
        /// Raises every property derived from errors. It reads neither argument, so internal
        /// callers pass null.
        /// </summary>
        private void SyncErrors(object s, DataErrorsChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(HasErrors));
            RaisePropertyChanged(nameof(CurrentErrors));
            RaisePropertyChanged(nameof(NoErrors));
            RaisePropertyChanged(nameof(CanExecuteAffirmative));
            RaisePropertyChanged(nameof(CanExecuteFirstAuxiliary));
        }

        public void Create(bool allowSelect, VideoOutputConnector connector, Resolution resolutionToUpdate, bool autoSave)
        {
            // Stored first because the 2K override below reads it through Support4KOutputAllowed.
            Connector = connector;
            AutoSave = autoSave;
            _resolutionToUpdate = resolutionToUpdate;
            // Writing the field rather than the property avoids running InputsChanged before
            // Resolution and CEAResolutions exist.
            _target2KOutput = !Support4KOutputAllowed; // override UI to show 2K limit if 4K is not allowed
            EditableProperties = EditableProperty.None;
            // One new object serves as both the editable Resolution and the base for the CEA
            // timing list built below.
            Resolution = MatchingResolution = new Resolution();
            Title = _resolutionToUpdate == null
                ? "Add New Output Custom Resolution"
                : $"Edit Output Custom Resolution {_resolutionToUpdate.Number}";
            ButtonOptions = MessageDialogOptions.AffirmativeAndNegativeAndSingleAuxiliary;
            AllowSelect = allowSelect;
            CEAResolutions = new CEATimingViewModel(MatchingResolution);

            // The auto-save note appears only when saving is on and the device context reports
            // that it can disconnect.
            if (AutoSave && DeviceManagerService.DeviceContext.State.CanDisconnectAsync)
            {
                ButtonBarContent = new InformationButtonBarContent
                {
                    Text = "Resolution will be automatically saved to your device",
                };
            }
        }

        public bool AllowSelect { get; private set; }

        /// <summary>
        /// A resolution whose pixel clock is under 0.01, such as 0, counts as an error even when no
        /// errors are recorded.
        /// </summary>
        public override bool HasErrors => _resolution.HasErrors || _resolution.PixelClock < 0.01 || base.HasErrors;
        public bool NoErrors => !HasErrors;
        public string CurrentErrors => _resolution.CurrentErrors;

        public CEATimingViewModel CEAResolutions { get; private set; }
        public Resolution MatchingResolution { get; private set; }

        private string _message;
        public string Message
        {
            get => _message;
            set
            {
                _message = value;
                RaisePropertyChanged(nameof(Message));
            }
        }

        private void InputsChanged()
        {
            // Checking runs before matching so that ApplyTiming's final NoErrors test sees the
            // current size errors.
            ValidateInputs();
            ApplyTiming();
            SyncErrors(this, null);
        }

        public void ValidateInputs()
        {
            // Both fields are cleared and rechecked each time. Because min is below max, only one
            // bound can fail per axis: width 4000 on the 4K target gets only the "Maximum allowed
            // width is 3840" error.
            RemoveError(nameof(HorizontalPixels));
            RemoveError(nameof(VerticalLines));

            if (HorizontalPixels > MaxActiveHorizontal)
                AddError($"Maximum allowed width is {MaxActiveHorizontal}, try lowering",
                    nameof(HorizontalPixels));

            if (HorizontalPixels < MinActiveHorizontal)
                AddError($"Minimum allowed width is {MinActiveHorizontal}, try increasing",
                    nameof(HorizontalPixels));

            if (VerticalLines > MaxActiveVertical)
                AddError($"Maximum allowed height is {MaxActiveVertical}, try lowering",
                    nameof(VerticalLines));

            if (VerticalLines < MinActiveVertical)
                AddError($"Minimum allowed height is {MinActiveVertical}, try increasing",
                    nameof(VerticalLines));

            SyncErrors(this, null);
        }

        private void ApplyTiming()
        {
            // A match needs equal size, an exactly equal frequency value, the same scan type, and
            // a pixel clock in the current target's list. With rotation on, widths over 1920 must
            // be multiples of 32, so 3840 (120×32) passes and 2000 fails.
            bool doesItMatch(Resolution r)
            {
                return r.HActive == HorizontalPixels
                    && r.VActive == VerticalLines
                    && r.VFrequency == VerticalFrequency
                    && r.ScanType == ScanType
                    && SupportedPixelClocks.Contains(r.PixelClock)
                    && (SupportOutputRotation == SupportOutputRotationOptions.No
                        || r.HActive <= 1920
                        || r.HActive % 32 == 0);
            }

            // Both buttons are hidden first, so only the branch taken below can show one.
            ShowSelectExistingResolution = false;
            ShowAddResolution = false;

            var matched = ConfigurationService.Configuration.Resources.Resolutions.FirstOrDefault(doesItMatch);
            if (matched != null)
            {
                Message = "Resolution already exists";
                // Resolution becomes the configured instance itself. Selecting it is offered only
                // when Create allowed selection, and no add button is shown.
                Resolution = matched;
                ShowSelectExistingResolution = AllowSelect;
                return;
            }

            var ceaMatched = CEAResolutions.Resolutions.FirstOrDefault(doesItMatch);
            if (ceaMatched != null)
            {
                Message = "CEA standard resolution found";
                Resolution = ceaMatched;
                ShowAddResolution = true;
                return;
            }

            // The last argument asks for 4K timing whenever the 2K target is off.
            var f = ResolutionManager.CreateLEDOutputTimingFormula(
                HorizontalPixels,
                VerticalLines,
                VerticalFrequency,
                ScanType,
                SupportOutputRotation == SupportOutputRotationOptions.Yes,
                LocalStrings.Vendor_ManufacturerName,
                !Target2KOutput);
            Resolution = f.ToModeline();

            // NoErrors now reflects the newly generated Resolution, so a zero clock or errors from
            // the formula keep the add button hidden.
            if (Resolution.PixelClock != 0 && NoErrors)
            {
                Message = "Custom resolution available";
                ShowAddResolution = true;
            }
            else
            {
                Message = "Unsupported resolution values, try lowering the width, height, or Hz";
            }
        }

        [WCCommand]
        public void CopyToClipboard()
        {
            UsageReporting.ReportUsage("AddNewResolutionDialog_CopyToClipboard",
                $"{Resolution.Number} {Resolution.Name} {Connector?.FullName}");
            // Copies a detailed text form of the current Resolution.
            ClipboardService.SetText(DetailedResolutionInfo.FromResolution(Resolution).ToString());
        }

        /// <summary>
        /// With AllowSelect the text is always "Add and select new resolution". Otherwise it is
        /// "Add new resolution" or "Update resolution", depending on whether Create was given a
        /// resolution.
        /// </summary>
        public override string AffirmativeButtonText => AllowSelect
            ? "Add and select new resolution"
            : ((_resolutionToUpdate == null) ? "Add new" : "Update") + " resolution";
        public override string FirstAuxiliaryButtonText => "Select existing resolution";
        public override bool CanExecuteAffirmative => NoErrors;
        public override bool CanExecuteFirstAuxiliary => NoErrors;

        protected override async Task OnAffirmativeAsync()
        {
            UsageReporting.ReportUsage("AddNewResolutionDialog_Add",
                $"{Resolution.Number} {Resolution.Name} {Connector?.FullName}");

            if (_resolutionToUpdate == null)
            {
                // With no resolution to edit, the first custom slot with a zero clock is reused.
                // If none is free, the user picks one to overwrite, and cancelling aborts the
                // whole add (the throw keeps this dialog open without a result).
                _resolutionToUpdate = ConfigurationService.Configuration.Resources.Resolutions.FirstOrDefault(r => r.IsCustom && r.PixelClock < 0.01);
                if (_resolutionToUpdate is null)
                {
                    // The selection dialog is disposed when this block ends, after its result has
                    // been read.
                    using var dvm = ObjectCreator.CreateAndStart<SelectResolutionToReplaceDialogViewModel>(ConfigurationService.Configuration);
                    if (await InteractionService.ShowContentDialogAsync(dvm) == MessageDialogButtons.Negative)
                        throw new OperationCanceledException();

                    _resolutionToUpdate = dvm.SelectedResolution;
                }
            }

            // The chosen slot takes the current values, and Resolution then points at that slot,
            // so the dialog's result is the stored entry.
            _resolutionToUpdate.Update(Resolution);
            Resolution = _resolutionToUpdate;
            await base.OnAffirmativeAsync();
        }

        protected override Task OnFirstAuxiliaryAsync()
        {
            UsageReporting.ReportUsage("AddNewResolutionDialog_Assign",
                $"{Resolution.Number} {Resolution.Name} {Connector?.FullName}");

            // This button is shown only after ApplyTiming found a configured match, when
            // Resolution is that existing entry.
            return base.OnFirstAuxiliaryAsync();
        }

        protected override Task OnNegativeAsync()
        {
            UsageReporting.ReportUsage("AddNewResolutionDialog_Cancel", "");
            return base.OnNegativeAsync();
        }
    }
}
