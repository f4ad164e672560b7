/*
 * Shared behaviour for settings pages. Save, Cancel and Apply commands delegate to virtual hooks,
 * and their availability comes from whether the device state can push settings. A navigate-away
 * guard prompts when HasChanges is true. Once started, the page listens to the device context's
 * PropertyChanged and re-raises every property, so all bindings refresh; the handler is removed on
 * managed dispose. Helpers ask for and perform a device reboot, and copy serialisable settings
 * between two objects by reflection.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Serialization;
using MvvmCross.ViewModels;
using Panther.Core.Devices;
using Panther.Core.Model;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.Resources;

namespace Panther.Core.ViewModels.Settings
{
    public class BaseSettingsPageViewModel : BasePageViewModel
    {
        #region Fields

        /// <summary>
        /// Cached once for all instances; UpdateSettingsValues uses it to copy only properties
        /// declared on types that implement IXmlable.
        /// </summary>
        private static readonly TypeInfo IXmlableTypeInfo = typeof(IXmlable).GetTypeInfo();

        private bool _isBusy;
        private bool? _saveSucceed;
        /// <summary>
        /// Backing field for SuccessContents.
        /// </summary>
        private string _actionResultContents;

        public BaseSettingsPageViewModel()
        {
        }

        #endregion
        
        public override void Start()
        {
            // Paired with the removal in OnDisposeManaged, so the device context's event no longer
            // references this page after disposal.
            DeviceManagerService.DeviceContext.PropertyChanged += DeviceContext_PropertyChanged;
        }

        private void DeviceContext_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            // Any device-context change refreshes every binding, because CanEdit and the
            // CanExecute flags derived from it all read from the device state.
            RaiseAllPropertiesChanged();
        }

        protected override void OnDisposeManaged()
        {
            DeviceManagerService.DeviceContext.PropertyChanged -= DeviceContext_PropertyChanged;
        }

        /// <summary>
        /// Returns true when the user chooses to stay, meaning navigation must stop. The labels are
        /// set so that Affirmative is the stay option; any other result, including dismissing the
        /// dialog, counts as discarding.
        /// </summary>
        protected async Task<bool> KeepUnsavedChangesIfRequired()
        {

            var settings = new DialogSettings
            {
                NegativeButtonText = "Yes, discard changes",
                AffirmativeButtonText = "No, stay on this page"
            };
            
            var option = await InteractionService.ShowContentDialogAsync("Unsaved changes", "You have unsaved changes that will be lost.\n\nDo you want to discard changes and leave this page?", MessageDialogOptions.AffirmativeAndNegative, settings);

            if (option == MessageDialogButtons.Affirmative)
            {
                // keep changes and stay on this page
                return true;
            }

            // discard changes and continue navigating
            return false;
        }

        /// <summary>
        /// These getter-only properties default to false, and ApplyButtonText to "Apply";
        /// subclasses override them to track changes and show buttons.
        /// </summary>
        public virtual bool HasChanges { get; }

        public virtual bool ShowSaveButton { get; }

        public virtual string ApplyButtonText { get; } = "Apply";

        public virtual bool ShowApplyButton { get; }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                RaisePropertyChanged(nameof(IsBusy));
            }
        }

        public bool? SaveSucceed
        {
            get { return _saveSucceed; }
            set
            {
                _saveSucceed = value;
                RaisePropertyChanged(nameof(SaveSucceed));
            }
        }

        public string SuccessContents
        {
            get { return _actionResultContents; }
            set
            {
                _actionResultContents = value;
                RaisePropertyChanged(nameof(SuccessContents));
            }
        }

        #region Save Properties and Commands

        public bool CanEdit => DeviceManagerService.DeviceContext.State.CanPushSettingsAsync;

        /// <summary>
        /// Save is blocked while the page has errors, even if the device can accept settings.
        /// </summary>
        public bool CanExecuteSave => CanEdit && !HasErrors;

        [WCCommand("Save", "CanExecuteSave")]
        public async Task Save()
        {
            await OnSaveSettings();
        }

        /// <summary>
        /// The default hook does nothing and completes at once; subclasses override it to push
        /// their settings.
        /// </summary>
        public virtual Task OnSaveSettings()
        {
            return Task.FromResult((object)null);
        }

        #endregion

        #region Cancel Commands

        public bool CanExecuteCancel => CanEdit;

        [WCCommand("Cancel", "CanExecuteCancel")]
        public async Task Cancel()
        {
            UsageReporting.ReportUsage("Settings_Cancel", "");
            // The subclass reverts its state first, then errors are cleared and every property is
            // re-raised so the view shows the reverted values.
            OnCancelSettings();
            ClearErrors();
            RaiseAllPropertiesChanged();
        }

        public virtual void OnCancelSettings()
        {
        }
        #endregion

        #region Apply Commands

        public bool CanExecuteApply => CanEdit;

        [WCCommand("Apply", "CanExecuteApply")]
        public async Task Apply()
        {
            UsageReporting.ReportUsage("Settings_Apply", "");
            await OnApplySettings();
        }

        public virtual Task OnApplySettings()
        {
            return Task.FromResult((object)null);
        }

        #endregion

        /// <summary>
        /// Throwing OperationCanceledException is how this guard stops navigation when the user
        /// chooses to stay. Otherwise pending changes are discarded through Cancel before the base
        /// check runs.
        /// </summary>
        protected override async Task OnCanNavigateFromAsync()
        {
            if (HasChanges)
            {
                if (await KeepUnsavedChangesIfRequired())
                {
                    throw new OperationCanceledException();
                }

                await Cancel();
            }

            await base.OnCanNavigateFromAsync();
        }

        #region Support Functions

        /// <summary>
        /// Shows a reboot prompt with the given message; only Affirmative reboots, and any other
        /// choice does nothing further.
        /// </summary>
        protected async Task AskToRebootDevice(string message)
        {
            var settings = new DialogSettings
            {
                AffirmativeButtonText = "Yes, reboot now",
                NegativeButtonText = "No, reboot later"
            };
            var option = await InteractionService.ShowContentDialogAsync("System reboot required", message, MessageDialogOptions.AffirmativeAndNegative, settings);
            if (option == MessageDialogButtons.Affirmative)
            {
                await RebootDeviceAsync();
            }
        }

        /// <summary>
        /// Applies system settings on the device, loads a blank configuration and hands it to the
        /// device state, then navigates home. A caller's own later steps run after this navigation.
        /// </summary>
        protected async Task RebootDeviceAsync()
        {
            await DeviceManagerService.DeviceContext.State.ApplySystemSettingsAsync();
            await ConfigurationService.LoadBlankAsync();
            await DeviceManagerService.DeviceContext.State.LoadConfigurationAsync(ConfigurationService.Configuration);
            await NavigationService.Navigate<HomePageViewModel>();
        }

        /// <summary>
        /// Copies each writable property whose declaring type implements IXmlable and that lacks
        /// XmlIgnore. Properties come from fromObject's runtime type, so toObject must be an
        /// instance of each declaring type for SetValue to succeed. A null fromObject throws.
        /// Reference-type values are assigned, so both objects then share those instances.
        /// </summary>
        protected void UpdateSettingsValues<T>(T fromObject, T toObject)
        {
            var properties = fromObject.GetType().GetRuntimeProperties();
            foreach (var info in properties)
            {
                if ((info.CanWrite) && (IXmlableTypeInfo.IsAssignableFrom(info.DeclaringType.GetTypeInfo())) && (info.GetCustomAttribute<XmlIgnoreAttribute>() == null))
                {
                    info.SetValue(toObject, info.GetValue(fromObject));
                }
            }
        }

        #endregion
    }
}
