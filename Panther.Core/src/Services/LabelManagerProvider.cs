/*
 * Manages the configuration's fixed list of label slots: it finds free slots, creates labels for a
 * type, saves them to the device, and deletes them together with the windows and preset animations
 * that use them. Slots are split by position. The first Max4KLabels entries form the 4K pool and
 * the rest form the 1K pool, and a slot counts as free while its LabelType is NotSet. Device
 * writes and resets go through DeviceManagerService.DeviceContext.State, and list entries are
 * replaced only after the device reports success. Deleting asks the user through
 * InteractionService when a preset uses the label, pushes changed storyboards through
 * PresetManagerProvider, and announces the removal through Messenger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Devices.Scoping;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.Core.Services;

public class LabelManagerProvider : ILabelManagerProvider
{
    private readonly LabelFactory _labelFactory = new();
    /// <summary>
    /// MvvmCross fills these [MvxInject] properties after construction, so they must not be used
    /// from a constructor.
    /// </summary>
    [MvxInject] public IMvxMessenger Messenger { get; set; }
    [MvxInject] public IConfigurationService ConfigurationService { get; set; }
    [MvxInject] public IDeviceManagerService DeviceManagerService { get; set; }
    [MvxInject] public IInteractionService InteractionService { get; set; }
    [MvxInject] public IPresetManagerProvider PresetManagerProvider { get; set; }

    /// <summary>
    /// Counts slots of any type, whatever their position, so it spans both the 1K and 4K pools.
    /// </summary>
    private IEnumerable<Label> FilteredForUsedLabels()
    {
        return ConfigurationService.Configuration.Labels.Where(l => l.LabelType != LabelType.NotSet);
    }

    private IEnumerable<Label> FilteredForUnusedLabels()
    {
        // Skipping the first Max4KLabels slots keeps the 1K search out of the 4K pool; with
        // Max4KLabels of 2, slots 3 onward are searched.
        return ConfigurationService.Configuration.Labels
            .Skip(ConfigurationService.Configuration.SystemSettings.Max4KLabels)
            .Where(l => l.LabelType == LabelType.NotSet);
    }

    private IEnumerable<Label> FilteredForUnused4KLabels()
    {
        return ConfigurationService.Configuration.Labels
            .Take(ConfigurationService.Configuration.SystemSettings.Max4KLabels)
            .Where(l => l.LabelType == LabelType.NotSet);
    }

    public int LabelUsedByWindowsCount(Label label)
    {
        return ConfigurationService.Configuration.Windows.Where(s => s.Input.FullName == label.FullName).Count();
    }

    public int NextLabelNumberByLabelType(Label label)
    {
        // The count includes every label of that type, so two existing Text labels give 3.
        var labelsWithType = ConfigurationService.Configuration.Labels.Where(l => l.LabelType == label.LabelType);

        if (labelsWithType == null)
        {
            return 0;
        }

        return labelsWithType.Count() + 1;
    }

    public void CleanUp()
    {
    }

    public void Initialise()
    {
    }

    public bool HasAnyLabelsAvailable
    {
        // With MaxLabels of 10 and 10 slots of any non-NotSet type, this is false even if NotSet
        // slots remain in the list.
        get => FilteredForUsedLabels().Count() < ConfigurationService.Configuration.SystemSettings.MaxLabels;
    }

    public bool HasAvailable4KLabels
    {
        get => FilteredForUnused4KLabels().Any();
    }

    public bool HasAvailable1KLabels
    {
        get => FilteredForUnusedLabels().Any();
    }

    public bool HasTimecodeLabel
    {
        get => GetTimeCodeLabel() != null;
    }

    public Label CreateLabel(LabelType labelType)
    {
        // The using block disposes the suspension when the method returns, on every path through
        // the switch.
        using (new SuspendImmediateMode(DeviceManagerService.DeviceContext.Device))
        {
            Label label = null;
            switch (labelType)
            {
                case LabelType.Text:
                case LabelType.LiveSource:
                case LabelType.SourceText:
                case LabelType.TimeCode:
                    label = GetNext1KLabel();
                    break;
                // Image labels prefer a 1K slot and take a 4K slot only when no 1K slot is free,
                // so the 4K pool stays for images that the other types cannot use.
                case LabelType.Image:
                    label = GetNext1KLabel();
                    if (label == null)
                    {
                        label = GetNext4KLabel();
                    }

                    break;
                // NotSet, like any type not listed, leaves label null, so the method returns null.
                case LabelType.NotSet:
                    break;
            }

            // The free slot only lends its Number; a new label of the requested type is built for
            // that number, and the Labels list is not changed here.
            return label == null
                ? null
                : _labelFactory.Create(ConfigurationService.Configuration.ModelBuilder, labelType.ToString(),
                    (ConfigurationService.Configuration, label.Number));
        }
    }

    private Label GetNext1KLabel()
    {
        var labels = FilteredForUnusedLabels();

        if (!labels.Any())
        {
            return null;
        }

        return labels.First();
    }

    private Label GetNext4KLabel()
    {
        var labels = FilteredForUnused4KLabels();

        if (!labels.Any())
        {
            return null;
        }

        return labels.First();
    }

    public Label GetTimeCodeLabel()
    {
        return ConfigurationService.Configuration.Labels.FirstOrDefault(l => l is TimecodeLabel);
    }

    public (int width, int height) GetTimeCodeLabelWindowSize(double aspectRatio)
    {
        var height = 32;
        // The ratio is height over width: a ratio of 0.25 gives 32 / 0.25 = 128, and 0.3 gives
        // 106.67, rounded to 107.
        var width = (int)Math.Round(height / aspectRatio, MidpointRounding.ToEven);

        return (width, height);
    }

    public LabelViewModel CreateLabelViewModel(LabelType labelType, object initObject)
    {
        using (new SuspendImmediateMode(DeviceManagerService.DeviceContext.Device))
        {
            return LabelViewModelFactory.Create(ConfigurationService.Configuration.ModelBuilder, labelType, initObject);
        }
    }

    public async Task<bool> DeleteLabel(Label label)
    {
        // Windows are matched to the label by comparing Input.FullName, not by reference.
        var usedInWindows = ConfigurationService.Configuration.Windows.Where(s => s.Input.FullName == label.FullName);

        //If label is used in a canvas, check if user want to remove
        //the label (and the windows linked to it) from the presets
        if (await CheckIfLabelUsedInPresetsAsync(label, usedInWindows))
        {
            // True here means the user declined, so nothing has been removed yet.
            return false;
        }

        // Windows and preset animations are removed before the device reset, so they are gone even
        // if the reset then fails.
        await RemoveLabelWindowsFromPresetsAsync(label, usedInWindows);
        await RemoveLabelWindowsAsync(label, usedInWindows);

        // Reset the label on the device and if successful replace it with an empty label
        if (await ResetLabelAsyncAction(label))
        {
            //Replace single label with a empty label
            int idx = ConfigurationService.Configuration.Labels.IndexOf(label);
            // The slot is refilled with a NotSet label of the same number, which returns it to its
            // free pool.
            label = _labelFactory.Create(ConfigurationService.Configuration.ModelBuilder, LabelType.NotSet.ToString(),
                (ConfigurationService.Configuration, label.Number));
            ConfigurationService.Configuration.Labels[idx] = label;

            Messenger.Publish(new LabelRemoveMessage(this, label));
            return true;
        }

        return false;
    }

    public async Task<bool> SaveLabelAsync(Label label, bool use4KLabel = false, bool isEditing = false,
        bool forceApply = false)
    {
        bool result = false;
        if (use4KLabel)
        {
            // A 4K save moves the label onto the first free 4K slot number, so the Labels list
            // index below follows that slot.
            Label labelAvailable4K = GetNext4KLabel();
            if (labelAvailable4K == null)
            {
                return false;
            }

            label.Number = labelAvailable4K.Number;
        }

        if (await PutLabelAsync(label, forceApply))
        {
            //Update main list
            ConfigurationService.Configuration.Labels[label.Number - 1] = label;

            label.AcceptChanges();
            result = true;
        }
        else
        {
            // An edited label falls back to its last accepted values; a new one is also reset on
            // the device, without a progress dialog, before returning to defaults.
            if (isEditing)
            {
                label.RevertToOriginals(raiseEvents: true);
            }
            else
            {
                await ResetLabelAsyncAction(label, false);
                label.RevertToDefaults();
            }
        }

        return result;
    }

    public async Task<bool> PutLabelAsync(Label label, bool forceApply = false)
    {
        return await PutLabelAsyncAction(label, forceApply);
    }

    private async Task<bool> PutLabelAsyncAction(Label label, bool forceApply = false)
    {
        return await DeviceManagerService.DeviceContext.State.PutLabelAsync(label, forceApply);
    }

    private async Task<bool> ResetLabelAsyncAction(Label label, bool showProgressDialog = true)
    {
        try
        {
            // Any exception from the device reset is turned into false, so callers treat it like
            // an ordinary failed reset.
            return await DeviceManagerService.DeviceContext.State.ResetLabelAsync(label, showProgressDialog: showProgressDialog );
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Returns true only when a canvas uses the windows and the user picks the negative button; any
    /// other answer lets the deletion go on.
    /// </summary>
    private async Task<bool> CheckIfLabelUsedInPresetsAsync(Label label, IEnumerable<Window> windows)
    {
        if (!windows.Any())
        {
            return false;
        }

        var usedInCanvases = new List<Canvas>();
        foreach (var canvas in ConfigurationService.Configuration.Canvases)
        {
            // Intersect compares the storyboard windows with the label's windows using default
            // equality.
            if (canvas.Configuration.WindowsInStoryboardsUsedBy(canvas).ToList().Intersect(windows).Any())
            {
                usedInCanvases.Add(canvas);
            }
        }

        if (usedInCanvases.Count > 0)
        {
            var moreThanOneWindow = windows.Count() > 1;
            // One canvas numbered 2 gives "canvas 2"; canvases 1 and 3 give "canvases 1, 3".
            var usedIds = usedInCanvases.Count > 1
                ? "canvases " + string.Join(", ", usedInCanvases.Select(c => c.Number.ToString()))
                : "canvas " + usedInCanvases[0].Number.ToString();
            var message =
                $"The label is used on {usedIds}.\n{(moreThanOneWindow ? "These labels" : "The label")} will also need to be removed from the presets.";

            var dialogResult = await InteractionService.ShowContentDialogAsync("Remove label from presets", message,
                MessageDialogOptions.DestructiveAffirmativeAndNegative,
                new DialogSettings
                {
                    AffirmativeButtonText = "Remove label",
                    NegativeButtonText = "Do not remove label"
                });

            if (dialogResult == MessageDialogButtons.Negative)
            {
                return true;
            }
        }

        return false;
    }

    private async Task RemoveLabelWindowsFromPresetsAsync(Label label, IEnumerable<Window> windows)
    {
        foreach (var canvas in ConfigurationService.Configuration.Canvases)
        {
            // ToList takes a snapshot before RemoveAnimationsWith changes the storyboards, so the
            // loop does not walk a list that is being altered.
            foreach (var window in canvas.Configuration.WindowsInStoryboardsUsedBy(canvas).ToList().Intersect(windows))
            {
                canvas.Configuration.RemoveAnimationsWith(window);
            }

            var savedStoryboards = canvas.Configuration.Storyboards;
            foreach (var storyboard in savedStoryboards)
            {
                // Only storyboards that changed are sent through PresetManagerProvider, one
                // awaited call at a time.
                if (storyboard.HasChanges())
                {
                    await PresetManagerProvider.PutStoryboardAsync(storyboard);
                }
            }
        }
    }

    private async Task RemoveLabelWindowsAsync(Label label, IEnumerable<Window> windows)
    {
        foreach (var window in windows)
        {
            //Remove from parent
            if (window.Parent != null)
            {
                // The window is detached from its parent and from its canvas's list, and then
                // reset to defaults.
                window.Parent.Children.Remove(window);
            }

            //Remove from window list
            window.Canvas.WindowList.Remove(window);
            window.RevertToDefaults();
        }
    }
}
