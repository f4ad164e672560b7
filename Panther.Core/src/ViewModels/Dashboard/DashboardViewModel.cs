/*
 * Drives the dashboard for one canvas. It lists the canvas's windows in number order, each with
 * its selectable inputs, and pushes the configuration on Take. Start loads the layout and canvas
 * at Index, starts the audio and storyboard child view models, and subscribes to device-context
 * changes, preset-take messages and window-input messages. It then builds one DashboardSourceItem
 * per window. Each source item keeps a CurrentState per input: -1 for not selected, 1 for the
 * window's current input, and 0 for a choice made outside Immediate mode. It reconciles these
 * states when an input changes or a preset is taken. OnDisposeManaged removes the subscriptions
 * and disposes the children.
 */
using Panther.Core.Devices;
using Panther.Core.Devices.Events;
using Panther.Core.Devices.Scoping;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Services;
using MvvmCross.Commands;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Panther.Core.ViewModels.Audio;

namespace Panther.Core.ViewModels.Dashboard
{
    /// <summary>
    /// Wraps one input a window can show, together with its selection state for the dashboard.
    /// </summary>
    public class DashboardInputItem : BaseViewModel
    {
        public DashboardInputItem(IWindowSource input)
        {
            Input = input;
        }

        public IWindowSource Input { get; set; }

        /// <summary>
        /// Starts at -1, meaning not selected.
        /// </summary>
        private int _currentState = -1;
        public int CurrentState
        {
            get
            {
                return _currentState;
            }
            set
            {
                // Usage is reported on every set, including the resets in ActiveChanged and
                // SelectInput and the initializer in PopulateInputsList.
                var usageReportingService = MvvmCross.Mvx.IoCProvider.Resolve<IUsageReportingService>();
                usageReportingService?.ReportUsage("Dashboard_SelectInput", $"{Input} {value}");

                _currentState = value;
                RaisePropertyChanged(nameof(CurrentState));
            }
        }
    }

    /// <summary>
    /// Holds one canvas window and the input items the user can pick for it.
    /// </summary>
    public class DashboardSourceItem : BaseViewModel
    {
        public DashboardSourceItem()
        {
            Inputs = new ObservableNotifiableCollection<DashboardInputItem>();
        }

        /// <summary>
        /// Records the input the window was showing, so that outside Immediate mode both the new
        /// choice and this input can be marked.
        /// </summary>
        public IWindowSource OriginalInput { get; set; }
        public Window Window { get; set; }
        public ObservableNotifiableCollection<DashboardInputItem> Inputs { get; set; }
        public System.Collections.Generic.List<IWindowSource> AvailableInputs { get; set; }

        public override void Start()
        {
            // Window and AvailableInputs must already be set. PopulateSourcesList supplies them
            // through ObjectCreator.
            this.OriginalInput = Window.Input;
            this.PopulateInputsList();
        }

        public void PopulateInputsList()
        {
            // Rebuilds the items from scratch. Only the input that is the same instance (==) as
            // Window.Input starts at state 1.
            Inputs.Clear();
            this.OriginalInput = Window.Input;
            foreach (var input in AvailableInputs)
            {
                if (Window.Input == input)
                {
                    Inputs.Add(new DashboardInputItem(input) { CurrentState = 1 });
                }
                else
                {
                    Inputs.Add(new DashboardInputItem(input));
                }
            }
        }

        public void ActiveChanged(IWindowSource input)
        {
            // Resets every item, then marks each item whose FullName matches the new input.
            // Because the match is by name rather than instance, any inputs sharing a FullName are
            // all marked 1.
            Inputs.ForEach(i => { i.CurrentState = -1; });

            this.OriginalInput = input;
            Inputs.Where(i => this.OriginalInput.FullName == i.Input.FullName).ForEach(i => { i.CurrentState = 1; });
        }

        [WCCommand("SelectWindowToFollow")]
        public async Task SelectWindowToFollow()
        {
            // The method contains no await, so it runs synchronously; the message carries both the
            // canvas and the window.
            Messenger?.Publish(new RequestSelectWindowToFollowMessage(this, Window.Canvas, Window));
        }

        [WCCommand("SelectInput")]
        public async Task SelectInput(DashboardInputItem input)
        {
            // A null selection leaves every state and the window's input unchanged.
            if (input == null)
            {
                return;
            }

            Inputs.ForEach(i => { i.CurrentState = -1; });
            // Window.Input changes right away in both execution modes; the modes differ only in
            // the states shown.
            Window.Input = input.Input;

            if (Application.ApplicationSettings.DashboardExecutionMode == DashboardExecutionMode.Immediate)
            {
                input.CurrentState = 1;
            }
            else
            {
                // The chosen input gets 0, and the original input is then set to 1. If the user
                // picks the original input again, the later assignment leaves it at 1.
                input.CurrentState = 0;
                Inputs.Where(i => this.OriginalInput.FullName == i.Input.FullName).ForEach(i => { i.CurrentState = 1; });
            }
            var usageReportingService = MvvmCross.Mvx.IoCProvider.Resolve<IUsageReportingService>();
            // Reports the state the chosen input ended with, which is 1 or 0.
            usageReportingService?.ReportUsage("Dashboard_SelectInput", $"{Window} {input.CurrentState}");

        }
    }

    /// <summary>
    /// Sorts windows in ascending Number order. The single static instance is shared by every
    /// caller.
    /// </summary>
    public class WindowListOrderComparer : System.Collections.Generic.IComparer<Window>
    {
        public static WindowListOrderComparer Instance = new WindowListOrderComparer();

        public int Compare(Window x, Window y)
        {
            return x.Number.CompareTo(y.Number);
        }
    }

    public class DashboardViewModel : BasePageViewModel
    {
        [MvxInject]
        public IPresetManagerProvider PresetManagerService { get; set; }

        /// <summary>
        /// Gets or sets the CanvasAudioPropertiesViewModel
        /// </summary>
        public CanvasAudioPropertiesViewModel CanvasAudioPropertiesViewModel { get; set; }

        /// <summary>
        /// Gets or sets the StoryboardsViewModel
        /// </summary>
        public VWPStoryboardsViewModel StoryboardsViewModel { get; set; }

        /// <summary>
        /// Filled with one item per canvas window, in Number order, by PopulateSourcesList.
        /// </summary>
        public ObservableCollection<DashboardSourceItem> Sources { get; set; } = new ObservableCollection<DashboardSourceItem>();

        /// <summary>
        /// Gets or sets the index that represents the canvas.  This value is based on array index.  This means if the canvas
        /// is canvas 1, then the index is 0.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Gets or sets the layout.
        /// </summary>
        /// <value>
        /// The layout.
        /// </value>
        public Layout Layout { get; set; }

        /// <summary>
        /// Gets or sets the canvas.
        /// </summary>
        /// <value>
        /// The canvas.
        /// </value>
        public Canvas Canvas { get; set; }

        /// <summary>
        /// Gets or sets the device configuration.
        /// </summary>
        /// <value>
        /// The device configuration.
        /// </value>
        public DeviceConfiguration Configuration { get; set; }

        /// <summary>
        /// Both tokens are kept so that OnDisposeManaged can end the subscriptions.
        /// </summary>
        private MvxSubscriptionToken _presetTakeToken;
        private MvxSubscriptionToken _windowInputChangedMessageToken;

        /// <summary>
        /// Called when [start].
        /// </summary>
        public override void Start()
        {
            base.Start();

            // Index must be valid in both Layouts and Canvases, or indexing throws.
            this.Configuration = ConfigurationService.Configuration;
            this.Layout = this.Configuration.Layouts[this.Index];
            this.Canvas = this.Configuration.Canvases[this.Index];

            this.CanvasAudioPropertiesViewModel = ObjectCreator.CreateAndStart<CanvasAudioPropertiesViewModel>(new { canvas = this.Canvas });
            this.StoryboardsViewModel = ObjectCreator.CreateAndStart<VWPStoryboardsViewModel>(new { canvas = this.Canvas, usageTrackingName = "Dashboard" });

            // Every device-context change raises change notifications for all properties, which
            // refreshes bindings such as CanExecuteTake.
            this.DeviceManagerService.DeviceContext.PropertyChanged += DeviceContext_PropertyChanged;

            // Preset takes are handled on the publishing thread, while input changes are handled
            // on the main thread.
            this._presetTakeToken = this.Messenger?.Subscribe<PresetTakeMessage>(this.OnPresetTake);

            this._windowInputChangedMessageToken = this.Messenger.SubscribeOnMainThread<WindowInputChangedMessage>(OnWindowInputChangedMessage);

            // This runs last because it reads Canvas.WindowList, which must already be set.
            this.PopulateSourcesList();
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            this.StoryboardsViewModel.ViewAppeared();
        }

        protected override void OnDisposeManaged()
        {
            base.OnDisposeManaged();

            // The handler is removed because the event source holds a reference to this view
            // model.
            this.DeviceManagerService.DeviceContext.PropertyChanged -= DeviceContext_PropertyChanged;
            this.Messenger?.UnsubscribeGuarded(ref this._presetTakeToken);
            this.Messenger?.UnsubscribeGuarded(ref this._windowInputChangedMessageToken);

            this.CanvasAudioPropertiesViewModel.Dispose();
            this.CanvasAudioPropertiesViewModel = null;
            this.StoryboardsViewModel.Dispose();
            this.StoryboardsViewModel = null;
            this.Sources.Clear();
            this.Sources = null;
        }

        /// <summary>
        /// Handles the PropertyChanged event of the DeviceContext control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
        private void DeviceContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.RaiseAllPropertiesChanged();
        }

        private string _activeWindowAlias = string.Empty;
        public string ActiveWindowAlias
        {
            get { return _activeWindowAlias; }
            set
            {
                _activeWindowAlias = value;
                this.RaisePropertyChanged(nameof(ActiveWindowAlias));
            }
        }

        private void OnWindowInputChangedMessage(WindowInputChangedMessage obj)
        {
            // The source is matched by window instance, so messages for windows on other canvases
            // find nothing and are ignored.
            var source = Sources.FirstOrDefault(w => w.Window == obj.Window);
            source?.ActiveChanged(obj.Input);
        }

        public void UpdateSourceSelection()
        {
            foreach (var source in this.Sources)
            {
                // Re-syncs each item with the input its window now shows, matching by FullName.
                source.ActiveChanged(source.Window.Input);
            }
        }

        /// <summary>
        /// Populates the source.
        /// </summary>
        private void PopulateSourcesList()
        {
            this.Sources.Clear();

            // The list is copied so that sorting does not reorder the canvas's own window list.
            var orderedList = Canvas.WindowList.ToList();
            orderedList.Sort(WindowListOrderComparer.Instance);
            foreach (Window window in orderedList)
            {
                // The anonymous object's member names (window, availableInputs) must match the
                // DashboardSourceItem properties they fill.
                var source = ObjectCreator.CreateAndStart<DashboardSourceItem>(new { window, availableInputs = window.Inputs.ToList() });
                this.Sources.Add(source);
            }
        }

        /// <summary>
        /// Gets the take command.
        /// </summary>
        /// <value>
        /// The take command.
        /// </value>
        [WCCommand("Take", "CanExecuteTake")]
        public async Task Take()
        {
            try
            {
                // Usage is reported before the take runs, so it is reported even if the take then
                // fails.
                UsageReporting.ReportUsage("Dashboard_Take", "");

                await this.TakeConfiguration();
            }
            catch (Exception)
            {
            }
        }

        private async Task TakeConfiguration()
        {
            await this.PresetManagerService.TakeConfiguration();
        }

        public bool CanExecuteTake
        {
            get
            {
                // Take is enabled only while the device state allows a push. The binding re-reads
                // this whenever the device context changes.
                return this.DeviceManagerService.DeviceContext.State.CanPushAsync;
            }
        }

        /// <summary>
        /// Sets the cut to black.
        /// </summary>
        /// <param name="isCutToBlack">if set to <c>true</c> [is cut to black].</param>
        public void SetCutToBlack(bool isCutToBlack)
        {
            // Maps the flag to CutToBlack.On or CutToBlack.Off on this canvas.
            this.Canvas.CutToBlack = isCutToBlack ? CutToBlack.On : CutToBlack.Off;
        }

        /// <summary>
        /// Called when [preset take].
        /// </summary>
        /// <param name="obj">The obj.</param>
        private void OnPresetTake(PresetTakeMessage obj)
        {
            // Takes aimed at other canvases are ignored.
            if (obj.CanvasNumber != this.Canvas.Number)
            {
                return;
            }

            foreach (Window window in this.Canvas.WindowList)
            {
                // Makes bound views re-read EditorHeight for every window on this canvas.
                window.RaisePropertyChanged("EditorHeight");
            }

            // A take can change window inputs, so the selection states are rebuilt from each
            // window's current input.
            UpdateSourceSelection();
        }

        /// <summary>
        /// Highlights the window.
        /// </summary>
        /// <param name="dsi">The dashboard source item of the window.</param>
        [WCCommand("HighlightWindow")]
        public void HighlightWindow(DashboardSourceItem dsi)
        {
            // A bound view can highlight the window whose alias matches; UnHighlightWindow clears
            // it back to an empty string.
            this.ActiveWindowAlias = dsi.Window.Alias;
        }

        /// <summary>
        /// Uns the highlight window.
        /// </summary>
        [WCCommand("UnHighlightWindow")]
        public void UnHighlightWindow()
        {
            this.ActiveWindowAlias = string.Empty;
        }
    }
}
