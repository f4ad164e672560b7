/*
 * Watches for finished configuration loads and, when a window migrator's analysis of the loaded
 * configuration returns true, asks the user whether to migrate it. If the user accepts, an ordered
 * list of steps runs inside a batch update while a progress dialog shows each step's state. If the
 * user declines, the app returns home, disconnects the device and loads a blank configuration. Any
 * exception from the steps or the completion dialog leads to an undo path: a device restore when
 * in ChangesOnly mode, then the same return-home sequence, then an error dialog. The constructor
 * subscribes through Initialise, and CleanUp removes that subscription.
 */
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Devices.Migration;
using Panther.Core.Providers;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.Dialogs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using static Panther.Core.Services.VWPMigrationProvider;

namespace Panther.Core.Services;

public class VWPMigrationProvider : MVVM.ObservableObject, IMigrationProvider
{
    /// <summary>
    /// Kept so CleanUp can hand it back to the messenger; stays null if Messenger was null when
    /// Initialise ran.
    /// </summary>
    private MvxSubscriptionToken? _configurationLoadCompletedMessageToken;

    #region injected
    /// <summary>
    /// These are filled by MvvmCross property injection after construction; UsageReporting,
    /// NavigationService and DeviceManagerService are only set this way, while the other four also
    /// come from the constructor.
    /// </summary>
    [MvxInject]
    public IUsageReportingService UsageReporting { get; set; }
    [MvxInject]
    public IMvxNavigationService NavigationService { get; set; }
    [MvxInject]
    public IDeviceManagerService DeviceManagerService { get; set; } = null!;

    [MvxInject]
    public IConfigurationService ConfigurationService { get; set; }

    [MvxInject]
    public IPresetManagerProvider PresetManager { get; set; }

    [MvxInject]
    public IMvxMessenger Messenger { get; set; }

    [MvxInject]
    public IInteractionService InteractionService { get; set; }
    #endregion

    public VWPMigrationProvider(
        IConfigurationService configurationService,
        IPresetManagerProvider presetManagerProvider,
        IMvxMessenger messenger,
        IInteractionService interactionService)
    {
        ConfigurationService = configurationService;
        PresetManager = presetManagerProvider;
        Messenger = messenger;
        InteractionService = interactionService;
        // Subscribes before injection has run, using the messenger passed in, so a message could
        // in principle arrive before DeviceManagerService is set.
        Initialise();
    }

    /// <summary>
    /// Null DeviceManagerService or DeviceContext gives false, since a null compared with the enum
    /// is false; this flag gates device backup, push, save and restore.
    /// </summary>
    public bool ShouldPerformDeviceAction => DeviceManagerService?.DeviceContext?.Device.SynchronizationMode == SynchronizationMode.ChangesOnly;

    public void Initialise()
    {
        _configurationLoadCompletedMessageToken = Messenger?.Subscribe<ConfigurationLoadCompletedMessage>(OnConfigurationLoadCompleted);
    }

    public void CleanUp()
    {
        Messenger?.UnsubscribeGuarded(ref _configurationLoadCompletedMessageToken);
    }

    /// <summary>
    /// Async void because the messenger callback returns void; migration is offered only when
    /// Analyze returns true.
    /// </summary>
    private async void OnConfigurationLoadCompleted(ConfigurationLoadCompletedMessage obj)
    {
        if (Analyze(obj.Configuration))
        {
            await ApplyAsync(obj.Configuration);
        }
    }

    private bool Analyze(DeviceConfiguration configuration)
    {
        // A fresh migrator each time, so nothing is carried over from Analyze to Apply.
        var migrator = new VWPWindowFTBMigrator();
        return migrator.Analyze(configuration);
    }

    private async Task ApplyAsync(DeviceConfiguration configuration)
    {
        if (DeviceManagerService?.DeviceContext?.Device is { } device)
        {
            // Set before the dialog, so it takes effect whichever answer the user gives.
            device.ChangeExecutionMode = ChangeExecutionMode.Synchronised;
        }

        using var vm = ObjectCreator.CreateAndStart<MigrationDialogViewModel>();
        // The inner await gets the pressed button; Affirmative picks StartMigrationAsync, any
        // other result picks DoNotMigrateAsync, and the outer await waits for the chosen path
        // before vm is disposed.
        await (await InteractionService.ShowContentDialogAsync(vm) == MessageDialogButtons.Affirmative
            ? StartMigrationAsync(configuration)
            : DoNotMigrateAsync());
    }

    private async Task DoNotMigrateAsync()
    {
        using var progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>();
        progress.Title = "Cancelling migration";
        progress.Message = "Please wait...";
        progress.Status = "";

        InteractionService.ShowProgressDialog(progressvm: progress);
        await AbortAsync();
    }

    private async Task AbortAsync()
    {
        // The order is navigate home, then disconnect without notification, then load a blank
        // configuration.
        await NavigationService.Navigate<HomePageViewModel>();
        await DeviceManagerService.DeviceContext.State.DisconnectAsync(shouldNotify: false);
        await ConfigurationService.LoadBlankAsync();
    }

    private async Task StartMigrationAsync(DeviceConfiguration configuration)
    {
        UsageReporting.ReportUsage("VWPMigrationProvider_MigrationStarted", configuration.Name ?? "");

        try
        {
            // Steps are built before any dialog, so ShouldPerformDeviceAction is read at this
            // moment and not re-read during execution.
            var steps = OnBuildSteps(configuration);

            using (var  progress  = ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
            {
                progress.Title = "Migrating...";
                progress.Message = "Please wait while we migrate your device";
                progress.Status = "";

                InteractionService.ShowProgressDialog(progressvm: progress);

                // If a step throws, EndBatchUpdates is skipped and control goes straight to the
                // catch block.
                configuration.BeginBatchUpdates(requireFlush: true);
                await ExecuteStepsAsync(steps: steps, progress: progress);
                configuration.EndBatchUpdates();
            }

            // Checked relative to the current working directory; when the file exists, the
            // exception is raised after the steps have finished, which sends control into the undo
            // path.
            if (File.Exists("migration.forcefail"))    //Force a failure of migration.
            {
                throw new Exception("Forced error");
            }

            await InteractionService.ShowContentDialogAsync(
                title: "Migration completed",
                message: "Configuration successfully migrated.",
                buttonOptions: MessageDialogOptions.Affirmative,
                settings: new DialogSettings { AffirmativeButtonText = "Dismiss" });


            UsageReporting.ReportUsage("VWPMigrationProvider_MigrationCompleted", "");
        }
        catch (Exception e)
        {
            UsageReporting.ReportUsage("VWPMigrationProvider_MigrationFailed", e.Message ?? "");
            await UndoMigrationChangesAsync(e);
            UsageReporting.ReportUsage("VWPMigrationProvider_MigrationUndo", "");
        }
    }

    /// <summary>
    /// In ChangesOnly mode the list is backup, migrate, send, save (4 steps); otherwise it holds
    /// only the migrate step. The method groups capture the State object as it is when the list is
    /// built.
    /// </summary>
    private List<Step> OnBuildSteps(DeviceConfiguration configuration)
    {
        var steps = new List<Step>();

        if (ShouldPerformDeviceAction)
        {
            steps.Add(new Step("Backing up to internal storage", DeviceManagerService.DeviceContext.State.BackupToSDCardAsync));
        }
        steps.Add(new Step("Migrating configuration", () => OnMigrateCoreAsync(configuration)));
        if (ShouldPerformDeviceAction)
        {
            steps.Add(new Step("Sending updates", DeviceManagerService.DeviceContext.State.PushNoProgressAsync));
            steps.Add(new Step("Saving", DeviceManagerService.DeviceContext.State.SaveAllSettingsAsync));
        }

        return steps;
    }

    /// <summary>
    /// Virtual so a subclass can replace the migration; there is no await, so the returned task is
    /// already complete when Apply returns.
    /// </summary>
    protected virtual async Task OnMigrateCoreAsync(DeviceConfiguration configuration)
    {
        var migrator = new VWPWindowFTBMigrator();

        migrator.Apply(configuration);
    }

    /// <summary>
    /// Runs in list order and stops at the first exception. Status text is refreshed only before
    /// each step, so it shows the current step as in progress and earlier steps as done.
    /// </summary>
    private async Task ExecuteStepsAsync(List<Step> steps, ProgressDialogViewModel progress)
    {
        foreach (var step in steps)
        {
            step.Status = Step.StepStatus.InProgress;
            UpdateStatus(progress: progress, steps: steps);
            await step.Action();
            step.Status = Step.StepStatus.Done;
        }
    }

    private async Task UndoMigrationChangesAsync(Exception e)
    {
        using (var progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
        {
            progress.Title = "Unable to migrate configuration...";
            InteractionService.ShowProgressDialog(progressvm: progress);


            // Restores from the SD card backup made by the first step, then restores all, before
            // the shared abort sequence.
            if (ShouldPerformDeviceAction)
            {
                progress.Message = "Please wait while we undo\nthe changes from the migration";
                progress.Status = "Restoring...";
                await DeviceManagerService.DeviceContext.State.RestoreFromSDCardDirectAsync();
                await DeviceManagerService.DeviceContext.State.RestoreAllAsync();
            }
            else
            {
                progress.Message = "Please wait while we return to the Home page";
                progress.Status = "Cancelling...";
            }

            await AbortAsync();
        }

        // Not awaited, so the method returns while the error dialog is still open; the exception
        // message is appended to the text.
        _ = InteractionService.ShowContentDialogAsync(
            title: "Unable to migrate configuration",
            message: "Migration had some issues.\n\nFirst try loading the configuration, or connecting to your device again,\nthen contact your distributor or technical support.\n\n" + e.Message,
            buttonOptions: MessageDialogOptions.Affirmative,
            settings: new DialogSettings { AffirmativeButtonText = "Dismiss" });
    }

    private void UpdateStatus(ProgressDialogViewModel progress, List<Step> steps)
    {
        // Joins each step's ToString, for example "Backing up to internal storage  ✓ " then
        // "Migrating configuration ..." on the next line.
        progress.Status = string.Join(Environment.NewLine, steps);
    }

    /// <summary>
    /// Name and Action come from the primary constructor; Status starts at NotStarted.
    /// </summary>
    public class Step(string name, Func<Task> action)
    {
        public string Name = name;
        public StepStatus Status = StepStatus.NotStarted;
        public Func<Task> Action = action;

        public override string ToString()
        {
            return $"{Name} {GetStatusText()}";
        }

        private string GetStatusText()
        {
            // The three-character marks keep names aligned; values outside the enum give an empty
            // string.
            return Status switch
            {
                StepStatus.NotStarted => "   ",
                StepStatus.InProgress => "...",
                StepStatus.Done => " ✓ ",
                _ => ""
            };
        }

        public enum StepStatus
        {
            NotStarted,
            InProgress,
            Done
        }
    }
}
