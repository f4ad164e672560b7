/*
 * Presents one slot view model per input card that supports source linking in the canvas's
 * configuration. Showing the panel resyncs each slot from its device settings. Accepting hides the
 * panel and collects windows that would take source-linked inputs. If there are any, a dialog lets
 * the user cancel. Otherwise, inside one batch update, those windows are removed, changed
 * storyboards are saved and each slot's layout is applied, then a video input refresh message is
 * published. Canvas must be set before Start, and disposal disposes the slots and nulls their
 * list.
 */
using Panther.Core.Providers;
using Panther.Core.Devices;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.Model.Animations;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.SourceLink
{
    public class SourceLinkViewModel : BasePageViewModel
    {
        [MvvmCross.IoC.MvxInjectAttribute]
        public IPresetManagerProvider PresetManager { get; set; }
        public List<SourceLinkSlotViewModel> SourceLinkSlotViewModels { get; set; } = new List<SourceLinkSlotViewModel>();
        /// <summary>
        /// True when no card in the configuration supports source linking.
        /// </summary>
        public bool NoSupportedModules => SourceLinkSlotViewModels.None();
        public Canvas Canvas { get; set; }
        public VideoWallViewModel Parent { get; set; }

        public override void Start()
        {
            // Runs once; cards added to the configuration later get no slot.
            var slots = Canvas.Configuration.AllInputCards
                .Where(c => c.SupportsSourceLinking);

            foreach (var slot in slots)
            {
                var model = ObjectCreator.CreateAndStart<SourceLinkSlotViewModel>(new { Card = slot, Parent = this });
                SourceLinkSlotViewModels.Add(model);
            }
        }

        protected override void OnDisposeManaged()
        {
            SourceLinkSlotViewModels.ForEach(d => d.Dispose());
            // After disposal the list is null, so the slot-based members must not run.
            SourceLinkSlotViewModels = null;
        }

        private bool _isShowingSourceLink;
        public bool IsShowingSourceLink { get => _isShowingSourceLink; set => this.SetProperty(ref _isShowingSourceLink, value); }

        [WCCommand("ShowSourceLink")]
        public async Task ShowSourceLinkAsync()
        {
            UsageReporting.ReportUsage("SourceLinkViewModel_ShowSourceLink");
            try
            {
                // Discards choices left from an earlier opening that was never accepted, by
                // re-reading each channel's current tiles.
                for (int i = 0; i < SourceLinkSlotViewModels.Count; i++)
                {
                    SourceLinkSlotViewModels[i].Setup();
                }

                IsShowingSourceLink = true;
            }
            catch
            {
            }
        }

        [WCCommand("Accept")]
        public async Task AcceptAsync()
        {
            IsShowingSourceLink = false;
            // True means at least one window would lose its input.
            var shouldAbort = Analyze();
            // If there are windows that will loose their source configuration ...
            if (shouldAbort)
            {
                shouldAbort = await ShouldAbortAsync();
            }

            if (shouldAbort)
                return;

            // Every removal, storyboard save and tile change is grouped until EndBatchUpdates.
            Canvas.Configuration.BeginBatchUpdates(requireFlush: false);

            // Windows are removed while WhichWindows still reflects the pending selection, before
            // the slots write their new tiles.
            await CleanUpConfiguration();

            foreach (var slot in SourceLinkSlotViewModels)
            {
                slot.Accept();
            }

            Canvas.Configuration.EndBatchUpdates();
            Messenger.Publish(new RefreshVideoInputsMessage(this));
        }

        public bool Analyze()
        {
            // Checks every slot with a non-1x1 selection.
            return WhichWindows().Any();
        }

        public async Task<bool> ShouldAbortAsync()
        {
            using (var vm = ObjectCreator.CreateAndStart<SourceLinkingCleanUpDialogViewModel>())
            {
                // Each line of text is the canvas full name, " : ", then the window aliases joined
                // by commas.
                var groups = WhichWindows().GroupBy(w => w.Canvas);
                var sb1 = new StringBuilder();
                foreach (var group in groups)
                {
                    var windows = string.Join(", ", group.Select(w => w.Alias));
                    if (!string.IsNullOrEmpty(windows))
                    {
                        sb1.Append(group.Key.FullName);
                        sb1.Append(" : ");
                        sb1.AppendLine(windows);
                    }
                }
                vm.WindowsToRemove = sb1.ToString();

                var sb2 = new StringBuilder();
                foreach (var group in groups)
                {
                    var windows = string.Join(", ", group.Select(w => w.Alias));
                    if (!string.IsNullOrEmpty(windows))
                    {
                        sb2.Append(group.Key.FullName);
                        sb2.Append(" : ");
                        sb2.AppendLine(windows);
                    }
                }
                vm.WindowToLookAt = sb2.ToString();
                var result = await InteractionService.ShowContentDialogAsync(vm);
                // Apply goes on; only Cancel aborts.
                return result != MessageDialogButtons.Affirmative;
            }
            return false;
        }

        private IList<Window> WhichWindows()
        {
            var windows = new List<Window>();
            // The list is not made distinct across slots, so a window fed by inputs of two cards
            // appears twice.
            foreach (var slot in SourceLinkSlotViewModels.Select(s => s).Where(s => s.IsSourceLinking))
            {
                var list = slot.GetWindowsThatWillUseSourceLinkedInputs().ToList();
                windows.AddRange(list);
            }
            return windows;
        }

        private async Task CleanUpConfiguration()
        {
            var deleteVideoWindows = WhichWindows();
            foreach (var window in deleteVideoWindows)
            {
                // Each window is removed from its own canvas, which may differ from this page's
                // Canvas.
                window.Canvas.WindowList.Remove(window);
            }

            // Only storyboards whose keyframes or animations changed during the removals are
            // saved. A failed save does not stop the rest.
            var changedStoryboards = Canvas.Configuration.Storyboards
                .Where(s => s.HasChanges());

            foreach (var storyboard in changedStoryboards)
            {
                try
                {
                    await PresetManager.PutStoryboardAsync(storyboard);
                }
                catch
                {
                }
            }
        }
    }
}
