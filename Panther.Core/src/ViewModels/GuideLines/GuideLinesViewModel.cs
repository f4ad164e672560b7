/*
 * Keeps a canvas's guide lines as view models, splits them into horizontal and vertical lists, and
 * adds or removes guide line models on the canvas. Start wraps Canvas.GuideLines in a view-model
 * collection that builds one horizontal or vertical view model per model line. Each change to that
 * collection re-filters both split lists through SyncGuideLines. New lines get the lowest free
 * number in CreateGuideLine, and AddGuideLineAsync checks the configured maximum before adding.
 * Deleted models are parked in the configuration's deleted list, and adding a line with the same
 * number takes the parked one back out.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Panther.Core.Model;
using Panther.Core.MVVM;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.Extensions;
using Panther.Core.Providers;

namespace Panther.Core.ViewModels.GuideLines
{
    public class GuideLinesViewModel : BasePageViewModel
    {
        #region Properties

        /// <summary>
        /// Counts Configuration.AllGuideLines rather than Canvas.GuideLines; with a maximum of 10
        /// and 10 lines counted, this is false and adding shows the dialog instead.
        /// </summary>
        public bool CanAddGuideLine => Canvas.Configuration.AllGuideLines.Count() < Canvas.Configuration.SystemSettings.MaxGuideLines;
        /// <summary>
        /// The split lists hold the same view model instances as GuideLines, filtered by type, and
        /// are rebuilt by SyncGuideLines.
        /// </summary>
        public ObservableNotifiableCollection<GuideLineViewModel> HorizontalGuideLines { get; private set; }
        public ObservableNotifiableCollection<GuideLineViewModel> VerticalGuideLines { get; private set; }
        public ObservableViewModelCollection<GuideLineViewModel, GuideLine> GuideLines { get; private set; }
        public VideoWallViewModel VideoWallViewModel { get; set; }
        public Canvas Canvas { get; set; }

        #endregion

        private IEnumerable<GuideLineViewModel> FilteredHorizontalGuideLines()
        {
            return GuideLines.Where(g => g is HorizontalGuideLineViewModel);
        }

        private IEnumerable<GuideLineViewModel> FilteredVerticalGuideLines()
        {
            return GuideLines.Where(g => g is VerticalGuideLineViewModel);
        }

        #region Overrides

        public override void Start()
        {
            HorizontalGuideLines = new ObservableNotifiableCollection<GuideLineViewModel>();
            VerticalGuideLines = new ObservableNotifiableCollection<GuideLineViewModel>();

            // Canvas and VideoWallViewModel must be set before Start; model types other than the
            // two guide line kinds map to null.
            GuideLines = new ObservableViewModelCollection<GuideLineViewModel, GuideLine>(Canvas.GuideLines, g =>
            {
                GuideLineViewModel guideLine = g switch
                {
                    HorizontalGuideLine _ => ObjectCreator.CreateAndStart<HorizontalGuideLineViewModel>(g, VideoWallViewModel),
                    VerticalGuideLine _ => ObjectCreator.CreateAndStart<VerticalGuideLineViewModel>(g, VideoWallViewModel),
                    _ => null
                };

                return guideLine;
            });

            GuideLines.CollectionChanged += GuideLines_CollectionChanged;

            // CollectionChanged only reports later changes, so the split lists are filled once
            // here for the lines already present.
            SyncGuideLines();
        }

        private void GuideLines_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SyncGuideLines();
        }

        private void SyncGuideLines()
        {
            // The null-conditional skips syncing once OnDisposeManaged has cleared the lists.
            HorizontalGuideLines?.Sync(FilteredHorizontalGuideLines().ToList());
            VerticalGuideLines?.Sync(FilteredVerticalGuideLines().ToList());
        }

        #endregion

        #region Command Methods

        #region AddVerticalGuideline

        public async Task AddVerticalGuidelineAsync(int value, int height)
        {
            var verticalGuideLine = CreateGuideLine<VerticalGuideLine>(value, height);
            await AddGuideLineAsync(verticalGuideLine);
        }

        #endregion

        #region AddHorizontalGuideline

        public async Task AddHorizontalGuidelineAsync(int value, int width)
        {
            var horizontalGuideLine = CreateGuideLine<HorizontalGuideLine>(value, width);
            await AddGuideLineAsync(horizontalGuideLine);
        }

        #endregion

        /// <summary>
        /// The removed model is kept in DeletedGuideLines so AddGuideLineAsync can recognise a
        /// later line that gets the same number.
        /// </summary>
        public void DeleteGuideLine(GuideLine guideLine)
        {
            Canvas.GuideLines.Remove(guideLine);
            Canvas.Configuration.DeletedGuideLines.Add(guideLine);
        }

        #endregion

        /// <summary>
        /// lineLength receives the width for horizontal lines and the height for vertical ones, as
        /// the two public add methods pass them.
        /// </summary>
        private T CreateGuideLine<T>(int value, int lineLength) where T : GuideLine
        {
            var deviceConfiguration = Canvas.Configuration;

            var guideLineNumber = GetNextGuideLineNumber();

            // The builder receives the configuration and the chosen number as one tuple.
            var guideLine = deviceConfiguration.ModelBuilder.Create<T>((deviceConfiguration, guideLineNumber));

            guideLine.Canvas = Canvas;

            guideLine.Value = value;
            guideLine.LineLength = lineLength;

            return guideLine;
        }

        private async Task AddGuideLineAsync(GuideLine guideLine)
        {
            // The limit is checked after CreateGuideLine has already built the model; a rejected
            // model is just dropped.
            if (!CanAddGuideLine)
            {
                await InteractionService.ShowContentDialogAsync("Unable to add guideline", $"You have reached the maximum number ({Canvas.Configuration.SystemSettings.MaxGuideLines}) of available guidelines.", MessageDialogOptions.Affirmative, new DialogSettings { AffirmativeButtonText = "Dismiss" });
                return;
            }

            Canvas.GuideLines.Add(guideLine);

            // SingleOrDefault throws if more than one deleted entry shares the number.
            var deletedGuideLine = Canvas.Configuration.DeletedGuideLines.SingleOrDefault(g => g.Number == guideLine.Number);

            // When the new line reuses a deleted line's number, the parked entry is dropped, the
            // new line is lazy loaded from the current device and flagged as changed.
            if (deletedGuideLine is not null)
            {
                Canvas.Configuration.DeletedGuideLines.Remove(deletedGuideLine);

                guideLine.LazyLoad(DeviceManagerService.DeviceContext.Device);

                guideLine.ForceHasChanges();
            }
        }

        private int GetNextGuideLineNumber()
        {
            // DefaultIfEmpty turns no lines into {0}, so Range(1, 1) yields 1. With numbers {1, 2,
            // 4}, Range(1, 5) minus those gives 3 first; with {1, 2, 3} it gives 4.
            var guideLines = Canvas.Configuration.AllGuideLines.Select(g => g.Number).OrderBy(n => n).DefaultIfEmpty();
            return Enumerable.Range(1, guideLines.Max() + 1).Except(guideLines).First();
        }

        protected override void OnDisposeManaged()
        {
            // The handler is detached first so clearing the collections below does not trigger
            // another sync.
            GuideLines.CollectionChanged -= GuideLines_CollectionChanged;

            // The split lists hold the same instances as GuideLines, so each guide line view model
            // is disposed through more than one of these loops.
            HorizontalGuideLines.ForEach(d => d.Dispose());
            HorizontalGuideLines = null;

            VerticalGuideLines.ForEach(d => d.Dispose());
            VerticalGuideLines = null;

            GuideLines.ForEach(d => d.Dispose());
            GuideLines.Dispose();
            GuideLines = null;
        }
    }
}
