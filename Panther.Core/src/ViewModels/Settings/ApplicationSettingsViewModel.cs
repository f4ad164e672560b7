/*
 * Exposes application-wide editor settings by reading and writing straight through to
 * Application.ApplicationSettings, and raises a change notification after each write. MaxUndoSteps
 * and IsUndoStepsUnlimited share one stored value, where 0 means unlimited. _lastMaxUndoSteps
 * remembers the last nonzero limit, so switching unlimited off can restore it. Clearing recent
 * files is offered as a command.
 */
using MvvmCross.ViewModels;
using Panther.Core.Services;
using Panther.Core.Model;


namespace Panther.Core.ViewModels.Settings
{
    public class ApplicationSettingsViewModel: BaseSettingsPageViewModel
    {
        #region Fields

        /// <summary>
        /// Last nonzero undo limit, restored when IsUndoStepsUnlimited is switched off. It starts
        /// at 100 so there is a value to restore even if the stored setting was 0 from the outset.
        /// </summary>
        private int _lastMaxUndoSteps = 100;

        #endregion


        #region Properties

        public DisplayUnits SelectedUnit 
        {
            get { return Application.ApplicationSettings.EditorDisplayUnits; }
            set 
            {
                Application.ApplicationSettings.EditorDisplayUnits = value;
                RaisePropertyChanged(nameof(SelectedUnit));
            }
        }

        public uint MaxLogMessages
        {
            get { return Application.ApplicationSettings.MaxLogMessages; }
            set
            {
                Application.ApplicationSettings.MaxLogMessages = value;
                RaisePropertyChanged(nameof(MaxLogMessages));
            }
        }

        public int MaxUndoSteps
        {
            get { return Application.ApplicationSettings.MaxUndoSteps; }
            set
            {
                var oldValue = Application.ApplicationSettings.MaxUndoSteps;
                // A nonzero value is remembered as is. Setting 0 keeps the previous stored value
                // if it was nonzero, or else the earlier remembered one. Example: stored 50, set
                // 0, and _lastMaxUndoSteps becomes 50 while 0 is stored.
                _lastMaxUndoSteps = value == 0 ? (oldValue == 0 ? _lastMaxUndoSteps : oldValue) : value;
                Application.ApplicationSettings.MaxUndoSteps = value;
                RaisePropertyChanged(nameof(MaxUndoSteps));
                // Both properties read the same stored value, so both are notified.
                RaisePropertyChanged(nameof(IsUndoStepsUnlimited));
            }
        }

        public bool IsUndoStepsUnlimited
        {
            get { return Application.ApplicationSettings.MaxUndoSteps == 0; }
            set
            {
                // Returning early on no change keeps a repeated set from overwriting
                // _lastMaxUndoSteps.
                if (IsUndoStepsUnlimited == value) return;

                var oldValue = Application.ApplicationSettings.MaxUndoSteps;
                if (value && (oldValue != 0)) { _lastMaxUndoSteps = oldValue; }
                // Example: limit 30, set true, so 30 is remembered and 0 stored; set false, and 30
                // is stored again.
                Application.ApplicationSettings.MaxUndoSteps = value ? 0 : _lastMaxUndoSteps;
                RaisePropertyChanged(nameof(IsUndoStepsUnlimited));
                RaisePropertyChanged(nameof(MaxUndoSteps));
            }
        }
        
        public bool ShouldTrackUsage
        {
            get { return Application.ApplicationSettings.ShouldTrackUsage; }
            set
            {
                // When disabling, the report is made before the setting changes, and when
                // enabling, after it, so in both cases the report happens while ShouldTrackUsage
                // is true.
                if (!(value)) UsageReporting.ReportUsage("Settings_ShouldTrackUsage", $"{value}");
                Application.ApplicationSettings.ShouldTrackUsage = value;
                if (value) UsageReporting.ReportUsage("Settings_ShouldTrackUsage", $"{value}");
                RaisePropertyChanged(nameof(ShouldTrackUsage));
            }
        }

        public string EztvServerIpAddress
        {
            get { return Application.ApplicationSettings.EztvServerIpAddress; }
            set
            {
                Application.ApplicationSettings.EztvServerIpAddress = value;
                RaisePropertyChanged(nameof(EztvServerIpAddress));
            }
        }

        public string EztvServerPassword
        {
            get { return Application.ApplicationSettings.EztvServerPassword; }
            set
            {
                Application.ApplicationSettings.EztvServerPassword = value;
                RaisePropertyChanged(nameof(EztvServerPassword));
            }
        }

        #endregion

        #region Commands

        [WCCommand("ClearRecentFiles", null)]
        public void ClearRecentFiles()
        {
            UsageReporting.ReportUsage("Settings_ClearRecentFiles", "");
            // Clears the list in place on the shared settings object; no change notification is
            // raised here.
            Application.ApplicationSettings.RecentFiles.Clear();
        }

        #endregion
    }
}
