/*
 * Edge-blend properties page for the outputs currently selected in the editor. Start creates
 * SelectedOutputs and subscribes to selection-changing messages that keep it in step with the
 * editor's selected VideoOutputConnector items. Navigating to the page switches the editor into
 * edge-blend mode and listens for model property changes, and navigating away restores normal
 * mode. The gamma, S-curve and black-boost properties show one value for the whole selection and
 * write edits to every selected output. Create must run before navigation, because the navigation
 * handlers use EditorContext.
 */
using Panther.Core.ViewModels.Editor.EditorContext;
using Panther.Core.MVVM;
using System;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using MvvmCross.Plugin.Messenger;
using System.Linq;
using Panther.Core.Model;

namespace Panther.Core.ViewModels.EdgeBlend
{
    public class EdgeBlendPropertiesViewModel : BasePageViewModel
    {
        /// <summary>
        /// Held for the page's whole life and released only in OnDisposeManaged.
        /// </summary>
        private MvxSubscriptionToken _editorItemSelectionChangingMessageToken;
        /// <summary>
        /// Held only while the page is navigated to.
        /// </summary>
        private MvxSubscriptionToken _propertyChangedMessageToken;

        public Editor.EditorContext.EditorContext EditorContext { get; private set; }

        public void Create(Editor.EditorContext.EditorContext editorContext)
        {
            EditorContext = editorContext;
        }

        public override void Start()
        {
            SelectedOutputs = new ObservableCollection<VideoOutputConnector>();
            // When Messenger is null, no subscription is made and the token stays null.
            _editorItemSelectionChangingMessageToken = Messenger?.Subscribe<EditorItemSelectionChangingMessage>(UpdateSelectedOutputs);
        }

        protected override void OnNavigatingTo()
        {
            base.OnNavigatingTo();
            EditorContext.ChangeEditMode(Editor.EditorContext.EdgeBlendMode.ID);
            _propertyChangedMessageToken = Messenger?.SubscribeOnMainThread<PropertyChangedMessage>(DoPropertyChangedMessage);
        }

        protected override void OnNavigatingFrom()
        {
            base.OnNavigatingFrom();
            EditorContext.ChangeEditMode(Editor.EditorContext.NormalMode.ID);
            Messenger?.UnsubscribeGuarded(ref _propertyChangedMessageToken);
        }

        protected override void OnDisposeManaged()
        {
            // Reuses the navigate-away steps, so disposing restores normal edit mode and drops the
            // property subscription even if the page was never left.
            OnNavigatingFrom();
            Messenger?.UnsubscribeGuarded(ref _editorItemSelectionChangingMessageToken);
            SelectedOutputs.Clear();
            // SelectedOutputs is null from here on, so the aggregate getters must not be read
            // after disposal.
            SelectedOutputs = null;
        }

        private void UpdateSelectedOutputs(EditorItemSelectionChangingMessage obj)
        {
            // Mirrors the editor's selection change, keeping only items whose model is a
            // VideoOutputConnector. Add does not check for duplicates, and Remove drops one
            // matching entry.
            switch (obj.Action) {
                case SelectionChangedAction.Add:
                    foreach (EditorItemViewModel item in obj.NewItems) {
                        if (item.Item is VideoOutputConnector) {
                            SelectedOutputs.Add(item.Item as VideoOutputConnector);
                        }
                    }
                    break;
                case SelectionChangedAction.Remove:
                    foreach (EditorItemViewModel item in obj.OldItems) {
                        if (item.Item is VideoOutputConnector) {
                            SelectedOutputs.Remove(item.Item as VideoOutputConnector);
                        }
                    }
                    break;
                case SelectionChangedAction.Clear:
                    SelectedOutputs.Clear();
                    break;
            }
            // Every displayed value depends on the selection, so all of them are re-announced
            // whatever the action was.
            RaisePropertyChanged(() => SelectedOutputName);
            RaisePropertyChanged(() => GammaRed);
            RaisePropertyChanged(() => GammaGreen);
            RaisePropertyChanged(() => GammaBlue);
            RaisePropertyChanged(() => SCurve);
            RaisePropertyChanged(() => BlackBoost);
            RaisePropertyChanged(() => IsSelectedItemsProjector);
        }

        private async void DoPropertyChangedMessage(PropertyChangedMessage obj)
        {
            // Reacts to a change on any output, selected or not, and re-announces only the
            // matching view property. CentreBB feeds BlackBoost, and other property names are
            // ignored.
            if (obj.Sender is VideoOutputConnector) {
                switch (obj.PropertyName) {
                    case nameof(VideoOutputConnector.DisplayType):
                        RaisePropertyChanged(() => IsSelectedItemsProjector);
                        break;
                    case nameof(VideoOutputConnector.SCurve):
                        RaisePropertyChanged(() => SCurve);
                        break;
                    case nameof(VideoOutputConnector.GammaBlue):
                        RaisePropertyChanged(() => GammaBlue);
                        break;
                    case nameof(VideoOutputConnector.GammaRed):
                        RaisePropertyChanged(() => GammaRed);
                        break;
                    case nameof(VideoOutputConnector.GammaGreen):
                        RaisePropertyChanged(() => GammaGreen);
                        break;
                    case nameof(VideoOutputConnector.CentreBB):
                        RaisePropertyChanged(() => BlackBoost);
                        break;
                }
            }
        }

        public bool IsSelectedItemsProjector {
            get {
                // All returns true for an empty collection, so this reports true when nothing is
                // selected.
                return SelectedOutputs.All(o => o.DisplayType is DisplayType.Projector);
            }
        }
        
        public string SelectedOutputName {
            get {
                // One output shows its alias, several show a count such as "[3 outputs selected]",
                // and none gives null.
                if (SelectedOutputs.Count == 1) return SelectedOutputs[0].Alias;
                if (SelectedOutputs.Count > 1) return $"[{SelectedOutputs.Count} outputs selected]";
                return null;
            }
        }

        public double? SCurve {
            get {
                // A value is shown only when every selected output agrees, since all being equal
                // to the maximum means all are equal. With 1.0 and 1.2 the maximum is 1.2, not all
                // match, and the getter falls back to 1, the same as for an empty selection, so it
                // never returns null.
                if (SelectedOutputs.Count > 0) {
                    double maxVal = SelectedOutputs.Max(e => e.SCurve);
                    if (SelectedOutputs.All(e => e.SCurve == maxVal))
                        return maxVal;
                }
                return 1;
            }
            // A null value is ignored; otherwise it is written to every selected output.
            set {
                if (value.HasValue) {
                    foreach (VideoOutputConnector e in SelectedOutputs) {
                        e.SCurve = value.Value;
                    }
                }
            }
        }

        public int? BlackBoost {
            get {
                if (SelectedOutputs.Count > 0) {
                    // Same agreement rule over CentreBB, with 0 as the fallback for mixed or empty
                    // selections.
                    int maxVal = SelectedOutputs.Max(e => e.CentreBB);
                    if (SelectedOutputs.All(e => e.CentreBB == maxVal))
                        return maxVal;
                }
                return 0;
            }
            set {
                if (value.HasValue) {
                    foreach (VideoOutputConnector e in SelectedOutputs) {
                        // Writes through SetBlackBoost rather than assigning CentreBB directly.
                        e.SetBlackBoost(value.Value);
                    }
                }
            }
        }

        /// <summary>
        /// GammaRed, GammaGreen and GammaBlue each follow the SCurve pattern for one channel: the
        /// agreed value or 1, and non-null writes go to every selected output.
        /// </summary>
        public double? GammaRed {
            get {
                if (SelectedOutputs.Count > 0) {
                    double maxVal = SelectedOutputs.Max(e => e.GammaRed);
                    if (SelectedOutputs.All(e => e.GammaRed == maxVal))
                        return maxVal;
                }
                return 1;
            }
            set {
                if (value.HasValue) {
                    foreach (VideoOutputConnector e in SelectedOutputs) {
                        e.GammaRed = value.Value;
                    }
                }
            }
        }

        public double? GammaGreen {
            get {
                if (SelectedOutputs.Count > 0) {
                    double maxVal = SelectedOutputs.Max(e => e.GammaGreen);
                    if (SelectedOutputs.All(e => e.GammaGreen == maxVal))
                        return maxVal;
                }
                return 1;
            }
            set {
                if (value.HasValue) {
                    foreach (VideoOutputConnector e in SelectedOutputs) {
                        e.GammaGreen = value.Value;
                    }
                }
            }
        }

        public double? GammaBlue {
            get {
                if (SelectedOutputs.Count > 0) {
                    double maxVal = SelectedOutputs.Max(e => e.GammaBlue);
                    if (SelectedOutputs.All(e => e.GammaBlue == maxVal))
                        return maxVal;
                }
                return 1;
            }
            set {
                if (value.HasValue) {
                    foreach (VideoOutputConnector e in SelectedOutputs) {
                        e.GammaBlue = value.Value;
                    }
                }
            }
        }

        public ObservableCollection<VideoOutputConnector> SelectedOutputs { get; private set; }

        /// <summary>
        /// Raises change notifications for every property so bindings reread all values.
        /// </summary>
        public void RefreshAllPropertyValues()
        {
            RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// Resets edge blending on each selected output, then publishes a reset message for other
        /// listeners. Finally it refreshes every bound value.
        /// </summary>
        [WCCommand("ResetEdgeBlend")]
        public async Task ResetEdgeBlend()
        {
            foreach (VideoOutputConnector e in SelectedOutputs) {
                e.ResetEdgeBlend(true);
            }
            
            Messenger.Publish(new EditorItemEdgeBlendChangedMessage(this, EdgeBlendChangedStatus.Reset));
            RaiseAllPropertiesChanged();
        }
    }
}
