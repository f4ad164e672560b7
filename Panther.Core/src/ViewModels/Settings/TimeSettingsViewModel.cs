/*
 * Edits a time settings object handed to Create, showing a ticking device clock, an editable new
 * time and the NTP settings. On arrival it subscribes to property messages and starts a loop that
 * fetches the device time, overwrites the edit object from the configuration and then advances
 * CurrentTime by a stopwatch once a second. Leaving stops the stopwatch and unsubscribes. Save,
 * allowed only with an RTC and pending changes, pauses the clock, copies the time only if NewTime
 * was set and always copies NTP, then pushes, saves and restarts the clock. Cancel copies the
 * configuration back.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices.Controllers;
using Panther.Core.Model;
using Panther.Core.MVVM;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.Core.ViewModels.Settings
{
    public class TimeSettingsViewModel : BaseSettingsPageViewModel
    {
        /// <summary>
        /// Device time read at the last refresh; CurrentTime is this value plus the stopwatch's
        /// elapsed time.
        /// </summary>
        private DateTime _originalTime;
        private MvxSubscriptionToken _propertyChangedMessageToken;
        private DateTime _currentTime;
        private Stopwatch _sw = new Stopwatch();
        /// <summary>
        /// Set only by the NewTime setter, so save copies the whole time settings only after a new
        /// time was picked.
        /// </summary>
        private bool _hasTimeChanged;


        public void Create(TimeSettings item)
        {
            // The passed object itself becomes the edit copy, and accepting its changes gives
            // HasChanges a clean baseline.
            CopyTimeSettings = item;

            CopyTimeSettings.AcceptChanges();

            // update current time of the device
            CurrentTime = DateTime.Parse(CopyTimeSettings.CurrentTime);
        }

        private async Task StartCurrentTimeUpdaterAsync()
        {
            // Refreshes from the device, then overwrites the edit copy with the configuration's
            // values, so unsaved edits are lost each time this starts.
            await DeviceManagerService.DeviceContext.State.UpdateTimeAsync();

            UpdateSettingsValues(ConfigurationService.Configuration.TimeSettings, CopyTimeSettings);
            CopyTimeSettings.AcceptChanges();

            // update current time of the device
            _originalTime = CurrentTime = DateTime.Parse(CopyTimeSettings.CurrentTime);
            // NewTime is parsed from the edit copy's string, so it needs its own notification
            // after the copy is overwritten.
            this.RaisePropertyChanged(nameof(NewTime));

            // Restart zeroes the elapsed time so the clock counts from the freshly read device
            // time.
            _sw.Restart();

            // Ends when the stopwatch stops or is nulled on dispose; e.g. device time 10:00:00
            // with 3.2 s elapsed shows 10:00:03.2 on that tick.
            while (_sw?.IsRunning == true)
            {
                CurrentTime = _originalTime.Add(_sw.Elapsed);
                // One-second ticks, so after Stop the loop may run up to one more second before it
                // sees IsRunning false.
                await Task.Delay(TimeSpan.FromSeconds(1));
            }
        }

        private void StopCurrentTimeUpdaterAsync()
        {
            // Synchronous; it ends the update loop only by stopping the stopwatch that the loop
            // polls.
            _sw?.Stop();
        }


        public TimeSettings CopyTimeSettings { get; private set; }

        public override bool ShowSaveButton => true;

        public override bool HasChanges => CopyTimeSettings.HasChanges();


        protected override void OnNavigatingTo()
        {
            _propertyChangedMessageToken = Messenger.SubscribeOnMainThread<PropertyChangedMessage>(DoPropertyChangedMessage);

            // Not awaited: the loop keeps running while the page is shown, and its exceptions
            // don't reach navigation.
            StartCurrentTimeUpdaterAsync();
        }

        protected override void OnNavigatingFrom()
        {
            Messenger.UnsubscribeGuarded(ref _propertyChangedMessageToken);

            StopCurrentTimeUpdaterAsync();
        }

        private void DoPropertyChangedMessage(PropertyChangedMessage message)
        {
            // Only the NTP status change is relayed, because NtpStatus reads the configuration
            // rather than the edit copy.
            if (message.Sender is NtpSettings && message.PropertyName.Equals(nameof(NtpSettings.Status)))
            {
                RaisePropertyChanged(nameof(NtpStatus));
            }
        }

        protected override void OnDisposeManaged()
        {
            // Nulling the stopwatch also ends a running update loop, which checks it with ?.
            _sw = null;
            Messenger.UnsubscribeGuarded(ref _propertyChangedMessageToken);
            base.OnDisposeManaged();
        }

        public override async Task OnSaveSettings()
        {
            // Without an RTC nothing is saved, even if values were edited.
            if (IsRtcPresent && HasChanges)
            {
                // The clock is paused so its ticks can't overwrite the CurrentTime set from the
                // new time below.
                StopCurrentTimeUpdaterAsync();

                using (ProgressDialogViewModel progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
                {
                    progress.Title = "Saving time settings";
                    progress.Message = "Please wait while we save\nthe device time settings";
                    progress.Status = "Saving...";
                    Mvx.IoCProvider.Resolve<IInteractionService>().ShowProgressDialog(progress);

                    // The whole time settings are copied only when a new time was picked; NTP
                    // settings are copied on every save.
                    if (_hasTimeChanged)
                    {
                        // Shows the chosen time at once; an unparsable string leaves CurrentTime
                        // unchanged.
                        if (DateTime.TryParse(CopyTimeSettings.CurrentTime, out DateTime newTime))
                        {
                            CurrentTime = newTime;
                        }

                        UpdateSettingsValues(CopyTimeSettings, ConfigurationService.Configuration.TimeSettings);
                        _hasTimeChanged = false;
                    }
                    UpdateSettingsValues(CopyTimeSettings.NtpSettings, ConfigurationService.Configuration.TimeSettings.NtpSettings);

                    await DeviceManagerService.DeviceContext.State.PushSettingsAsync();
                    await DeviceManagerService.DeviceContext.State.SaveSystemSettingsAsync();

                    // If the push or the save throws, neither this nor the clock restart below
                    // runs.
                    CopyTimeSettings.AcceptChanges();

                    await RaiseAllPropertiesChanged();
                }

                // Restarting re-reads the device time and refreshes the edit copy from the
                // configuration.
                StartCurrentTimeUpdaterAsync();
            }
        }

        public override void OnCancelSettings()
        {
            // Cleared even when nothing is restored, so a later save won't copy a stale time.
            _hasTimeChanged = false;
            if (IsRtcPresent && HasChanges)
            {
                // Copies the configuration back over the edit copy, then the NTP settings
                // separately.
                UpdateSettingsValues(ConfigurationService.Configuration.TimeSettings, CopyTimeSettings);
                UpdateSettingsValues(ConfigurationService.Configuration.TimeSettings.NtpSettings, CopyTimeSettings.NtpSettings);
            } 
        }


        public DateTime CurrentTime
        {
            get { return _currentTime; }
            private set
            {
                _currentTime = value;
                RaisePropertyChanged(nameof(CurrentTime));
            }
        }

        public DateTime NewTime
        {
            get
            {
                // A missing or unparsable string yields default(DateTime) instead of throwing.
                if (!DateTime.TryParse(CopyTimeSettings.CurrentTime, out DateTime newTime))
                {
                    return new DateTime();
                }
                else
                {
                    return newTime;
                }
            }
            set
            {
                // Escaped slashes keep a literal '/' whatever the culture's date separator, and HH
                // gives a 24-hour clock.
                CopyTimeSettings.CurrentTime = value.ToString("yyyy\\/MM\\/dd HH:mm:ss");
                _hasTimeChanged = true;
                RaisePropertyChanged(nameof(NewTime));
            }
        }

        public string NtpIpAddress
        {
            get { return CopyTimeSettings.NtpSettings.IPAddress; }
            set
            {
                // Accepts only dotted IPv4 with each of the four parts from 0 to 255 and no
                // leading zeros, so a part such as 256 or 01 fails.
                if (Regex.IsMatch(value, @"^(?:(?:\d|[1-9]\d|1\d\d|2[0-4]\d|25[0-5])\.){3}(?:\d|[1-9]\d|1\d\d|2[0-4]\d|25[0-5])$"))
                {
                    RemoveError(nameof(NtpIpAddress));
                    CopyTimeSettings.NtpSettings.IPAddress = value;
                }
                else
                {
                    // An invalid value is recorded as an error but not stored, so the getter keeps
                    // returning the last valid address.
                    AddError("IP Address (" + value + ") is not correctly formatted.", nameof(NtpIpAddress));
                }

                RaisePropertyChanged(nameof(NtpIpAddress));
                // Save availability depends on the error state just changed.
                RaisePropertyChanged(nameof(CanExecuteSave));
            }
        }

        /// <summary>
        /// Reads the live configuration rather than the edit copy, falling back to the default
        /// NtpStatus if any link is null.
        /// </summary>
        public NtpStatus NtpStatus => ConfigurationService?.Configuration?.TimeSettings?.NtpSettings?.Status ?? default(NtpStatus);

        /// <summary>
        /// Gates both save and cancel.
        /// </summary>
        public bool IsRtcPresent => CopyTimeSettings.IsRtcPresent;
    }
}
