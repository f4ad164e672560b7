/*
 * View model for a preset management page: it shows the preset list held by an injected provider,
 * lets the user add, edit, delete, load and save presets, and tracks a busy flag. Start must run
 * first, because it refreshes the list, selects the active preset and subscribes to busy and
 * preset-take messages and to list changes; Close undoes those subscriptions. The async commands
 * publish a busy-true message before their work and busy-false in a finally block, and the busy
 * subscription feeds these back into IsBusy. Saving builds keyframes from the current canvas
 * windows by reflection and sends the storyboard through the provider.
 */
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using System;
using System.Threading.Tasks;
using Panther.Core.Services;
using Panther.Core.Model;
using System.Linq;
using System.Reflection;
using System.Collections.ObjectModel;
using Panther.Core.Resources;
using System.Collections.Specialized;

namespace Panther.Core.ViewModels
{
    public class PresetManagmentViewModel : BasePageViewModel
    {
        private string _newPresetName = string.Empty;
        private bool _isBusy;
        /// <summary>
        /// Tokens are kept so Close can unsubscribe; when Messenger is null they stay null.
        /// </summary>
        private MvxSubscriptionToken _isBusyChangedMesssageMessageToken;
        private MvxSubscriptionToken _presetTakeToken;
        private double _presetDuration;
        private string _savePresetButtonText;
        private PresetItem _selectedPreset;

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        /// <summary>
        /// Filled by MvvmCross property injection; Start, Presets, ShowSavePreset and the commands
        /// all read it, so it must be set before any of them run.
        /// </summary>
        [MvxInject]
        public IPresetManagerProvider PresetManagerService { get; set; }

        public override void Start()
        {
            // The list is refreshed before ActivePreset is read, so the initial selection and
            // button text match the current list.
            PresetManagerService.RefreshPresetList();
            var preset = PresetManagerService.ActivePreset;
            SelectedPreset = preset;
            UpdateSaveButtonText(preset);

            // NumberOfPresets has no backing field, so its change notice comes from this handler;
            // Close detaches it again.
            Presets.CollectionChanged += Presets_CollectionChanged;
            // Main-thread delivery is used because IsBusy raises a property change for bound UI,
            // whichever thread published the message.
            _isBusyChangedMesssageMessageToken = Messenger?.SubscribeOnMainThread<IsBusyChangedMesssage>(DoIsBusy);
            // Plain Subscribe, so DoPresetTake runs on whatever thread publishes the take message.
            _presetTakeToken = Messenger?.Subscribe<Devices.Events.PresetTakeMessage>(DoPresetTake);
        }

        private void Presets_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only NumberOfPresets is raised here; CanAddNew, which depends on the count, is
            // raised separately by AddNew and Delete.
            RaisePropertyChanged(() => NumberOfPresets);
        }

        private void DoIsBusy(IsBusyChangedMesssage obj)
        {
            IsBusy = obj.IsBusy;
        }

        private void DoPresetTake(Devices.Events.PresetTakeMessage obj)
        {
            // When no preset has the taken number, the selection becomes null and the button text
            // is formatted with no name; two presets with the same number make SingleOrDefault
            // throw.
            var p = Presets?.SingleOrDefault(p2 => p2.Number == obj.Number);
            SelectedPreset = p;
            UpdateSaveButtonText(p);
        }

        public string NewPresetName
        {
            get { return _newPresetName; }
            set
            {
                _newPresetName = value;

                // A name is valid only if it is not empty or whitespace, has at most
                // PresetItem.MaxNameLength characters and has no space; for example "Scene 1"
                // fails on the space while "Scene1" passes if the limit allows six characters. The
                // value is stored even when invalid.
                if (string.IsNullOrEmpty(_newPresetName) || string.IsNullOrWhiteSpace(_newPresetName) || _newPresetName.Length > PresetItem.MaxNameLength || _newPresetName.Contains(" "))
                {
                    AddError(string.Format(LocalStrings.Error_InvalidValue, LocalStrings.PresetManagement_NewPresetName), nameof(NewPresetName));
                }
                else
                {
                    RemoveError(nameof(NewPresetName));
                }

                RaisePropertyChanged(() => NewPresetName);
            }
        }

        public double PresetDuration
        {
            get { return _presetDuration; }
            set
            {
                _presetDuration = value;
                RaisePropertyChanged(() => PresetDuration);
            }
        }

        public string SavePresetButtonText
        {
            get { return _savePresetButtonText; }
            set
            {
                _savePresetButtonText = value;
                RaisePropertyChanged(() => SavePresetButtonText);
            }
        }

        public bool ShowSavePreset
        {
            // Computed from the provider, so its change notice is raised by UpdateSaveButtonText
            // and Delete instead of a setter.
            get { return PresetManagerService.ActivePreset != null; }
        }

        public PresetItem SelectedPreset
        {
            get { return _selectedPreset; }
            set
            {
                _selectedPreset = value;
                RaisePropertyChanged(() => SelectedPreset);
                // CanLoad is derived from the selection, so it is raised here to keep the Load
                // command's enabled state in step.
                RaisePropertyChanged(() => CanLoad);
            }
        }

        public ObservableCollection<PresetItem> Presets
        {
            // Returns the provider's own collection, so the Add in AddNew changes the provider's
            // list directly.
            get { return PresetManagerService.Presets; }
        }

        [MvxCommand(nameof(AddNew), "CanAddNew")]
        public async Task AddNew()
        {
            Storyboard sb = null;
            var added = false;
            try
            {
                UsageReporting.ReportUsage("PresetManagment_AddNew");
                Messenger?.Publish(new IsBusyChangedMesssage(this, true));

                // A storyboard with an empty name counts as a free slot, and the first one is
                // claimed; with no free slot nothing is added.
                sb = ConfigurationService.Configuration.Storyboards.FirstOrDefault(s => s.Name == string.Empty);
                if (sb != null)
                {
                    // Canvas and name are set before SaveStoryboard, which reads
                    // sb.Canvas.WindowList to build the keyframes.
                    sb.Canvas = ConfigurationService.Configuration.SelectionState.SelectedCanvas;
                    sb.Name = NewPresetName;
                    await SaveStoryboard(sb, PresetDuration);

                    var pn = new PresetItem(sb);
                    pn.Name = NewPresetName;

                    Presets.Add(pn);
                    added = true;

                    UsageReporting.ReportUsage("PresetManagment_AddNew_Added", string.Format("{0} {1} {2} {3}", pn.Canvas, pn.Number, pn.Name, pn.Duration));
                }
                RaisePropertyChanged(() => CanAddNew);
            }
            catch
            {
                // If saving failed before the preset joined the list, clearing the name frees the
                // slot again for a later AddNew; the assigned canvas is left as is and the
                // exception is swallowed.
                if (sb != null && !added)
                {
                    sb.Name = string.Empty;
                }
            }
            finally
            {
                Messenger?.Publish(new IsBusyChangedMesssage(this, false));
            }
        }

        public bool CanAddNew
        {
            // For example, with MaxStoryboards 10 and ten presets listed this is false, which
            // disables AddNew.
            get { return NumberOfPresets < MaxPresets; }
        }

        public int MaxPresets
        {
            get { return ConfigurationService.Configuration.SystemSettings.MaxStoryboards; }
        }

        public int NumberOfPresets
        {
            get { return Presets.Count; }
        }

        [MvxCommand(nameof(EditPreset))]
        public async Task EditPreset(PresetItem preset)
        {
            try
            {
                UsageReporting.ReportUsage("PresetManagment_EditPreset", string.Format("{0} {1} {2} {3}", preset.Canvas, preset.Number, preset.Name, preset.Duration));
                Messenger?.Publish(new IsBusyChangedMesssage(this, true));

                SelectedPreset = preset;
                if (preset != null)
                {
                    // The preset's stored storyboard is sent unchanged, unlike Save, which first
                    // rebuilds its keyframes from the canvas.
                    await PresetManagerService.PutStoryboardAsync(preset.StoryBoard);
                    UsageReporting.ReportUsage("PresetManagment_EditPreset_Edited", string.Format("{0} {1} {2} {3}", preset.Canvas, preset.Number, preset.Name, preset.Duration));
                }
            }
            catch { }
            finally
            {
                Messenger?.Publish(new IsBusyChangedMesssage(this, false));
            }
        }

        [MvxCommand(nameof(Delete))]
        public async Task Delete(PresetItem preset)
        {
            UsageReporting.ReportUsage("PresetManagment_EditPreset", string.Format("{0} {1} {2} {3}", preset.Canvas, preset.Number, preset.Name, preset.Duration));

            try
            {
                Messenger?.Publish(new IsBusyChangedMesssage(this, true));

                await PresetManagerService.DeletePreset(preset);

                UsageReporting.ReportUsage("PresetManagment_EditPreset_Edited", string.Format("{0} {1} {2} {3}", preset.Canvas, preset.Number, preset.Name, preset.Duration));

                // Deleting can free a slot and can change the active preset, so both dependent
                // properties are re-raised.
                RaisePropertyChanged(() => CanAddNew);
                RaisePropertyChanged(() => ShowSavePreset);
            }
            catch { }
            finally
            {
                Messenger?.Publish(new IsBusyChangedMesssage(this, false));
            }
        }

        [MvxCommand(nameof(Load), "CanLoad")]
        public async Task Load()
        {
            // The selection is captured once so a DoPresetTake arriving mid-load cannot change
            // which preset is taken.
            var sb = SelectedPreset;
            if (sb == null)
            {
                return;
            }

            UsageReporting.ReportUsage("PresetManagment_Load", string.Format("{0} {1} {2} {3}", sb.Canvas, sb.Number, sb.Name, sb.Duration));
            // Kept so the catch block can restore the label that UpdateSaveButtonText changes
            // before the take finishes.
            var previousSaveText = SavePresetButtonText;

            try
            {
                Messenger?.Publish(new IsBusyChangedMesssage(this, true));

                // TakeRequiredAsync receives a callback that takes the configuration; only when it
                // returns false does this method go on to the optional configuration send and the
                // preset take.
                if (!await PresetManagerService.TakeRequiredAsync(async () => { await PresetManagerService.TakeConfiguration(); }))
                {
                    //if we need sending, send it
                    if (DeviceManagerService.DeviceContext.Device.NeedsSending)
                    {
                        await PresetManagerService.TakeConfiguration();
                    }

                    // The take is started first, the label is updated while it runs, and then it
                    // is awaited, so a failure lands in the catch, which puts the old label back.
                    var task = PresetManagerService.TakePreset(sb);
                    UpdateSaveButtonText(sb);
                    await task;

                    UsageReporting.ReportUsage("PresetManagment_Load_Loaded", string.Format("{0} {1} {2} {3}", sb.Canvas, sb.Number, sb.Name, sb.Duration));
                }
            }
            catch
            {
                SavePresetButtonText = previousSaveText;
            }
            finally
            {
                Messenger?.Publish(new IsBusyChangedMesssage(this, false));
            }
        }

        private void UpdateSaveButtonText(PresetItem preset)
        {
            // A null preset is formatted as an empty name.
            SavePresetButtonText = string.Format(LocalStrings.PresetManagement_SavePreset, preset?.Name);
            RaisePropertyChanged(() => ShowSavePreset);
        }

        public bool CanLoad
        {
            get
            {
                return SelectedPreset != null;
            }
        }

        [MvxCommand(nameof(Save))]
        public async Task Save()
        {
            try
            {
                UsageReporting.ReportUsage("PresetManagment_Save");
                Messenger?.Publish(new IsBusyChangedMesssage(this, true));

                var preset = PresetManagerService.ActivePreset;
                if (preset != null)
                {
                    await SaveStoryboard(preset.StoryBoard, preset.Duration);

                    UsageReporting.ReportUsage("PresetManagment_Save_Saved", string.Format("{0} {1} {2} {3}", preset.Canvas, preset.Number, preset.Name, preset.Duration));
                }
            }
            catch { }
            finally
            {
                Messenger?.Publish(new IsBusyChangedMesssage(this, false));
            }
        }

        private async Task SaveStoryboard(Storyboard sb, double duration)
        {
            // Animations are cleared so each save holds only the current window state and no
            // keyframes from earlier saves.
            sb.Animations.Clear();

            foreach (var win in sb.Canvas.WindowList)
            {
                var winType = win.GetType();
                // GetRuntimeProperties also returns inherited and non-public properties; only
                // those marked with KeyFrameTypeAttribute become keyframes.
                var properties = winType.GetRuntimeProperties();

                foreach (var p in properties)
                {
                    var attrs = p.GetCustomAttribute<KeyFrameTypeAttribute>();
                    if (attrs != null)
                    {
                        var key = new Keyframe();
                        key.TargetObject = win;
                        key.TargetProperty = p.Name;
                        key.KeyFrameType = attrs.KeyFrameType;
                        // The value is captured as text at save time, and every keyframe gets the
                        // same key time; a duration of 1500 gives 1.5 seconds.
                        key.Value = win.GetPropertyAsString(p.Name);
                        key.KeyTime = TimeSpan.FromMilliseconds(duration);

                        sb.Animations.Add(key);
                    }
                }
            }

            // The storyboard is sent only after keyframes for all windows are built.
            await PresetManagerService.PutStoryboardAsync(sb);
        }

        [MvxCommand(nameof(Close))]
        public void Close()
        {
            UsageReporting.ReportUsage("PresetManagment_Close");
            // Subscriptions and the list handler are removed before closing, so the closed view
            // model no longer reacts to messages or list changes.
            Messenger?.Unsubscribe<IsBusyChangedMesssage>(_isBusyChangedMesssageMessageToken);
            Messenger?.Unsubscribe<Devices.Events.PresetTakeMessage>(_presetTakeToken);
            Presets.CollectionChanged -= Presets_CollectionChanged;
            Close(this);
        }
    }
}
