/*
 * String constants used as feature identifiers for usage reporting, named after the dialog or area
 * and the action they record.
 */
namespace Panther.Core.ViewModels
{
    /// <summary>
    /// Feature IDs reported through IUsageReportingService.ReportUsage.
    /// </summary>
    public static class UsageReportingStrings
    {
        /// <summary>
        /// nameof makes each value identical to the constant's own name, so renaming a constant
        /// also changes the string that gets reported and breaks continuity with earlier reports.
        /// </summary>
        public const string ChooseResolutionDialogViewModel_Accept = nameof(ChooseResolutionDialogViewModel_Accept);
        public const string ChooseResolutionDialogViewModel_Cancel = nameof(ChooseResolutionDialogViewModel_Cancel);
        public const string ConfigureDeviceDialogViewModel_Accept = nameof(ConfigureDeviceDialogViewModel_Accept);
        public const string ConfigureDeviceDialogViewModel_Cancel = nameof(ConfigureDeviceDialogViewModel_Cancel);
        public const string ConnectToDeviceDialogButtons_Read = nameof(ConnectToDeviceDialogButtons_Read);
        public const string ConnectToDeviceDialogButtons_Send = nameof(ConnectToDeviceDialogButtons_Send);
        public const string DeleteAllItemsDialogViewModel_Accept = nameof(DeleteAllItemsDialogViewModel_Accept);
        public const string DeleteAllItemsDialogViewModel_Cancel = nameof(DeleteAllItemsDialogViewModel_Cancel);
        public const string DeviceCanvasesSettingsDialogViewModel_Apply = nameof(DeviceCanvasesSettingsDialogViewModel_Apply);
        public const string DeviceCanvasesSettingsDialogViewModel_Cancel = nameof(DeviceCanvasesSettingsDialogViewModel_Cancel);
        public const string Dialog_ShowHelp = nameof(Dialog_ShowHelp);
        public const string Dialog_ShowHelp_Opened = nameof(Dialog_ShowHelp_Opened);
    }
}
