/*
 * Dialog for editing device output synchronisation and per-canvas settings. It is built from one
 * outputs-sync child view model, one canvas-options child and one child per layout. Each child
 * copies its values from the configuration when created. Any property change in a child re-runs
 * ApplyRules, which validates sync settings first and then each layout, and refreshes whether
 * Apply is enabled. Apply writes the children's values back to the configuration, while Cancel
 * does not. Layout rules read the parent's lock mode and lock source through Parent.
 */
using MvvmCross.ViewModels;
using Panther.Core.Contexts;
using Panther.Core.Devices;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Dialogs
{
    public class DeviceCanvasesSettingsDialogViewModel : MessageDialogViewModel
    {
        public DeviceConfiguration Configuration { get; set; }
        public DeviceContext DeviceContext { get; set; }
        public Canvas SelectedCanvas { get; set; }

        /// <summary>
        /// Holds one entry per layout in Configuration.Layouts, filled in Create; layout rules
        /// count Lock values across this whole list.
        /// </summary>
        public List<LayoutOptionsViewModel> LayoutOptionsViewModelViewModels { get; set; } = new List<LayoutOptionsViewModel>();

        /// <summary>
        /// True when any child holds an error; CanExecuteAffirmative is its negation, so a single
        /// error anywhere disables Apply.
        /// </summary>
        public bool HasErrors => OutputsSyncViewModel.HasErrors || CanvasOptionsViewModel.HasErrors || LayoutOptionsViewModelViewModels.Any(lvm => lvm.HasErrors);

        public OutputsSyncOptionsViewModel OutputsSyncViewModel { get; set; }
        public CanvasOptionsViewModel CanvasOptionsViewModel { get; set; }

        /// <summary>
        /// Children are created from anonymous objects whose property names match each child's
        /// Create parameters. Handlers are attached only after creation, so values set inside a
        /// child's Create do not trigger ApplyRules; the single call at the end validates the
        /// initial state.
        /// </summary>
        public void Create(DeviceConfiguration configuration, DeviceContext deviceContext, Canvas selectedCanvas)
        {

            Configuration = configuration;
            DeviceContext = deviceContext;
            SelectedCanvas = selectedCanvas;

            Title = "Device and Canvases Settings";
            ButtonOptions = MessageDialogOptions.AffirmativeAndNegative;

            OutputsSyncViewModel = ObjectCreator.CreateAndStart<OutputsSyncOptionsViewModel>(new { outputsSync = Configuration.Layouts.OutputsSync, parent = this });
            CanvasOptionsViewModel = ObjectCreator.CreateAndStart<CanvasOptionsViewModel>(new { canvasOptions = Configuration.Canvases.CanvasOptions, parent = this });

            OutputsSyncViewModel.PropertyChanged += SystemSettingsViewModel_PropertyChanged;
            CanvasOptionsViewModel.PropertyChanged += CanvasOptionsViewModel_PropertyChanged;

            foreach (var layout in Configuration.Layouts)
            {
                var canvasSetting = ObjectCreator.CreateAndStart<LayoutOptionsViewModel>(new { layout = layout, parent = this });
                LayoutOptionsViewModelViewModels.Add(canvasSetting);
                canvasSetting.PropertyChanged += Item_PropertyChanged;
            }
            ApplyRules();
        }

        /// <summary>
        /// LayoutOptionsViewModel disposal sets FrameRate to null, which raises PropertyChanged.
        /// Unsubscribing each child before disposing it keeps that event from running ApplyRules
        /// against a child whose Parent is already cleared.
        /// </summary>
        protected override void OnDisposeManaged()
        {
            base.OnDisposeManaged();

            OutputsSyncViewModel.PropertyChanged -= SystemSettingsViewModel_PropertyChanged;
            OutputsSyncViewModel.Dispose();

            CanvasOptionsViewModel.PropertyChanged -= CanvasOptionsViewModel_PropertyChanged;
            CanvasOptionsViewModel.Dispose();

            foreach (var canvasSetting in LayoutOptionsViewModelViewModels)
            {
                canvasSetting.PropertyChanged -= Item_PropertyChanged;
                canvasSetting.Dispose();
            }
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ApplyRules();
        }

        private void SystemSettingsViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ApplyRules();
        }

        private void CanvasOptionsViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ApplyRules();
        }

        /// <summary>
        /// Outputs-sync rules run before layout rules because layout rules read LockMode and
        /// LockSource, which the sync step may change. CanvasOptionsViewModel has no rules run
        /// here, though its HasErrors still counts.
        /// </summary>
        public void ApplyRules()
        {
            OutputsSyncViewModel.ApplyRules();

            foreach (var layout in LayoutOptionsViewModelViewModels)
            {
                layout.ApplyRules();
            }
            RaisePropertyChanged(nameof(CanExecuteAffirmative));
        }

        public override string AffirmativeButtonText => "Apply";

        public override bool CanExecuteAffirmative => HasErrors == false;
        /// <summary>
        /// CanvasOptionsViewModel.Update is awaited before the synchronous updates, and base
        /// completion runs only after every value is written back.
        /// </summary>
        protected override async Task OnAffirmativeAsync()
        {
            UsageReporting.ReportUsage(UsageReportingStrings.DeviceCanvasesSettingsDialogViewModel_Apply, "");

            await CanvasOptionsViewModel.Update();
            OutputsSyncViewModel.Update();

            foreach (var canvasSetting in LayoutOptionsViewModelViewModels)
            {
                canvasSetting.Update();
            }
            await base.OnAffirmativeAsync();
        }

        protected override Task OnNegativeAsync()
        {
            UsageReporting.ReportUsage(UsageReportingStrings.DeviceCanvasesSettingsDialogViewModel_Cancel, "");
            return base.OnNegativeAsync();
        }

        /// <summary>
        /// Holds the device-wide lock mode and lock source under edit and validates them; Parent
        /// gives access to the device state.
        /// </summary>
        public class OutputsSyncOptionsViewModel : BaseViewModel
        {
            private OutputsSyncLockMode _lockMode;
            private VideoInputConnector _lockSource;

            public DeviceCanvasesSettingsDialogViewModel Parent { get; set; }
            public OutputsSync OutputsSync { get; set; }

            /// <summary>
            /// LockMode and LockSource stay in this view model until Update copies them into
            /// OutputsSync.
            /// </summary>
            public void Create(OutputsSync outputsSync, DeviceCanvasesSettingsDialogViewModel parent)
            {
                Parent = parent;

                OutputsSync = outputsSync;
                LockMode = outputsSync.LockMode;
                LockSource = outputsSync.LockSource;
            }

            protected override void OnDisposeManaged()
            {
                base.OnDisposeManaged();
                OutputsSync = null;
            }

            public void Update()
            {
                OutputsSync.LockMode = LockMode;
                OutputsSync.LockSource = LockSource;
            }

            /// <summary>
            /// Every set, changed or not, raises the four mode-dependent flags. A real change also
            /// raises LockMode, which the parent turns into a full ApplyRules pass.
            /// </summary>
            public OutputsSyncLockMode LockMode
            {
                get => _lockMode;
                set
                {
                    SetProperty(ref _lockMode, value);
                    RaisePropertyChangedForModeOptions();
                }
            }

            public VideoInputConnector LockSource
            {
                get => _lockSource;
                set
                {
                    SetProperty(ref _lockSource, value);
                    RaisePropertyChangedForModeOptions();
                }
            }

            /// <summary>
            /// On Affirmative the resolution is written to the LockSource connector object itself
            /// rather than held for Update, so this edit is not deferred to Apply. Cancelling the
            /// sub-dialog leaves the connector untouched.
            /// </summary>
            [WCCommand(CommandStrings.ChooseResolution)]
            public async void ChooseResolution()
            {
                var vm = ObjectCreator.CreateAndStart<ChooseResolutionDialogViewModel>(null);
                // Example: a connector with FullName "Input 1" and Alias "Main" gives "Choose
                // Resolution for Input 1 Main".
                vm.Title = string.Format("Choose Resolution for {0} {1}", LockSource.FullName, LockSource.Alias);
                vm.Message = "You can change the source resolution while you are disconnected from your device.\n\nBe aware that the resolution may change when you connect to your device.";
                vm.Resolution = LockSource.SetResolution;
                vm.LockSource = LockSource;
                await InteractionService.ShowContentDialogAsync(vm);
                if (vm.Result == MessageDialogButtons.Affirmative)
                {
                    LockSource.SetResolution = vm.Resolution;
                    RaisePropertyChanged(nameof(LockSource));
                }
            }

            /// <summary>
            /// Requires the device state to allow it, FrameLock or RefLock mode, and a chosen
            /// source.
            /// </summary>
            public bool CanChooseResolution
            {
                get
                {
                    return Parent.DeviceContext.State.CanChooseResolution &&
                   (LockMode == OutputsSyncLockMode.FrameLock || LockMode == OutputsSyncLockMode.RefLock)
                   && (LockSource != InputConnector.NoInputConnector);
                }
            }

            /// <summary>
            /// Manual source selection is offered only in FrameLock; in RefLock, ApplyRules picks
            /// the source itself.
            /// </summary>
            public bool ShowReferenceSelection =>
                LockMode == OutputsSyncLockMode.FrameLock;

            public bool ShowReference => LockMode == OutputsSyncLockMode.FrameLock || LockMode == OutputsSyncLockMode.RefLock;

            public bool ShowLockSourceResolution => LockMode == OutputsSyncLockMode.RefLock;

            public void RaisePropertyChangedForModeOptions()
            {
                RaisePropertyChanged(nameof(CanChooseResolution));
                RaisePropertyChanged(nameof(ShowReferenceSelection));
                RaisePropertyChanged(nameof(ShowReference));
                RaisePropertyChanged(nameof(ShowLockSourceResolution));
            }

            /// <summary>
            /// The error for this property is cleared first, so each pass starts fresh. RefLock
            /// forces LockSource to the configuration's first RefLockInputConnector, and leaving
            /// RefLock drops such a connector back to NoInputConnector. Either assignment raises
            /// PropertyChanged and re-enters the parent's ApplyRules; the inequality check stops
            /// the RefLock case from reassigning on the nested pass.
            /// </summary>
            public void ApplyRules()
            {
                RemoveError(nameof(LockSource));
                RefLockInputConnector refLockInputConnector;
                if (LockMode == OutputsSyncLockMode.RefLock)
                {
                    refLockInputConnector = OutputsSync.Configuration.AllInputs.OfType<RefLockInputConnector>().FirstOrDefault();
                    if (LockSource != refLockInputConnector)
                    {
                        LockSource = refLockInputConnector;
                    }
                }
                else if (LockSource is RefLockInputConnector)
                {
                    LockSource = InputConnector.NoInputConnector;
                }
                // The three checks form an else-if chain, so only the first failing rule reports.
                // Example: with no source chosen, only the selection error is added and both
                // resolution checks are skipped.
                if (LockMode == OutputsSyncLockMode.FrameLock || LockMode == OutputsSyncLockMode.RefLock)
                {
                    if (TryRULE_ReferenceMustToBeSet() == false)
                        if (TryRULE_LockSourceMustBeValidResolution() == false)
                            TryRULE_ReferenceHasToBeSet();
                }
            }

            private bool TryRULE_ReferenceMustToBeSet()
            {
                if (LockSource == InputConnector.NoInputConnector)
                {
                    AddError(LocalStrings.System_LockSourceNeedsToBeSelected, nameof(LockSource));
                    return true;
                }
                return false;
            }

            /// <summary>
            /// RULE_LockSourceMustNotHaveNullResolution
            /// </summary>
            public bool TryRULE_LockSourceMustBeValidResolution()
            {
                if (LockSource.SetResolution == Resolution.NullResolution)
                {
                    AddError("Check your reference source as it does not have a valid resolution.", nameof(LockSource));
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Errors when no frame rate in the source's SupportedOutputFrameRates equals the
            /// source's SetResolution.
            /// </summary>
            public bool TryRULE_ReferenceHasToBeSet()
            {
                if (LockSource.Configuration.SupportedOutputFrameRates.None(f => f == LockSource.SetResolution))
                {
                    AddError("You need to change the reference source resolution\nas it's not supported for frame locking by the outputs.", nameof(LockSource));
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Edits one layout's frame rate and lock flag, and validates them against the parent's
        /// sync settings and the sibling layouts.
        /// </summary>
        public class LayoutOptionsViewModel : BaseViewModel
        {
            private FrameRate _frameRate;
            private LayoutLock _lock;

            public Layout Layout { get; set; }
            public DeviceCanvasesSettingsDialogViewModel Parent { get; set; }

            /// <summary>
            /// FrameRate and Lock are copied from the layout here and written back only by Update.
            /// </summary>
            public void Create(Layout layout, DeviceCanvasesSettingsDialogViewModel parent)
            {

                Layout = layout;
                Parent = parent;

                FrameRate = Layout.FrameRateObject;
                Lock = Layout.Lock;
            }

            protected override void OnDisposeManaged()
            {
                base.OnDisposeManaged();
                Layout = null;
                Parent = null;
                FrameRate = null;
            }

            public void Update()
            {
                Layout.FrameRateObject = FrameRate;
                Layout.Lock = Lock;
            }

            public FrameRate FrameRate
            {
                get => _frameRate;
                set => SetProperty(ref _frameRate, value);
            }

            public LayoutLock Lock
            {
                get => _lock;
                set => SetProperty(ref _lock, value);
            }

            /// <summary>
            /// Errors are cleared and rebuilt on each pass from the parent's current LockMode.
            /// FrameLock and RefLock share the same three rules, SyncLock checks canvas linking,
            /// and the selected-canvas frame rate rule applies in every mode.
            /// </summary>
            public void ApplyRules()
            {
                RemoveError(nameof(FrameRate));
                RemoveError(nameof(Lock));

                if (Parent.OutputsSyncViewModel.LockMode == OutputsSyncLockMode.RefLock)
                {
                    RULE_CanvasFrameRateFilterDoesNotMatchDeviceLockSourceResolutionFrameRate();
                    RULE_CanvasFrameRateFilterHasToBeSetWhenLocked();
                    RULE_YouNeedToSelectOneOrMoreCanvasesForTheLockToBeActive();
                }
                if (Parent.OutputsSyncViewModel.LockMode == OutputsSyncLockMode.FrameLock)
                {
                    RULE_CanvasFrameRateFilterDoesNotMatchDeviceLockSourceResolutionFrameRate();
                    RULE_CanvasFrameRateFilterHasToBeSetWhenLocked();
                    RULE_YouNeedToSelectOneOrMoreCanvasesForTheLockToBeActive();
                }
                if (Parent.OutputsSyncViewModel.LockMode == OutputsSyncLockMode.SyncLock)
                {
                    RULE_MoreThanOneCanvasHasToBeCanvasLinked();
                }

                RULE_CanvasFrameRateFilterHasToBeSetForSelectedCanvas();
            }

            /// <summary>
            /// Applies even when the canvas is not locked.
            /// </summary>
            private void RULE_CanvasFrameRateFilterHasToBeSetForSelectedCanvas()
            {
                if (Parent.SelectedCanvas == Layout.Canvas && FrameRate == FrameRate.NullFrameRate)
                {
                    AddError("You need to set the canvas frame rate.", nameof(FrameRate));
                }
            }
            /// <summary>
            /// Counts locked entries across all sibling layouts. Example: under SyncLock with three
            /// canvases, if only this one has Lock Yes it gets the error; locking a second canvas
            /// re-runs ApplyRules and clears the error for both.
            /// </summary>
            private void RULE_MoreThanOneCanvasHasToBeCanvasLinked()
            {
                if (Lock == LayoutLock.Yes)
                {
                    if (Parent.LayoutOptionsViewModelViewModels.Count(l => l.Lock == LayoutLock.Yes) == 1)
                    {
                        AddError("You need to select more than one canvas to link together.", nameof(Lock));
                    }
                }
            }
            /// <summary>
            /// Each layout adds this error when none is locked, so all of them show it at once.
            /// </summary>
            private void RULE_YouNeedToSelectOneOrMoreCanvasesForTheLockToBeActive()
            {
                if (Parent.LayoutOptionsViewModelViewModels.Count(l => l.Lock == LayoutLock.Yes) == 0)
                {
                    AddError("You need to select one or more canvases to lock the outputs to the reference source.", nameof(Lock));
                }
            }
            private void RULE_CanvasFrameRateFilterHasToBeSetWhenLocked()
            {
                if (FrameRate == Model.FrameRate.NullFrameRate && Lock == LayoutLock.Yes)
                {
                    AddError("You need to set the canvas frame rate.", nameof(FrameRate));
                }
            }

            /// <summary>
            /// Applies only to locked canvases with a frame rate set. An unset rate falls to
            /// RULE_CanvasFrameRateFilterHasToBeSetWhenLocked, so one layout never gets frame rate
            /// errors from both of these rules.
            /// </summary>
            private void RULE_CanvasFrameRateFilterDoesNotMatchDeviceLockSourceResolutionFrameRate()
            {
                if (FrameRate != Model.FrameRate.NullFrameRate && FrameRate != Parent.OutputsSyncViewModel.LockSource.SetResolution && Lock == LayoutLock.Yes)
                {
                    AddError(LocalStrings.Layout_CanvasAndLocksourceFrameRateMismatch, nameof(FrameRate));
                }
            }
        }
    }
}
