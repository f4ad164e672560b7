using Panther.Core.Model;

namespace Panther.Core.ViewModels.GuideLines
{
    public class HorizontalGuideLineViewModel : GuideLineViewModel
    {
        /// <summary>
        /// The delta is converted using the Y pixel size.
        /// </summary>
        public override void SetVerticalChange(double change)
        {
            base.SetVerticalChange(change);

            // Since vertical is just up and down. Update the value in wall pixels only
            var change2 = Application.WallPixelsToCanvasPoints(change, CurrentWallYPixelSize);
            GuideLine.Value += change2;

            RaisePropertyChanged(nameof(StartPositionY));
        }

        /// <summary>
        /// Same as the vertical line: microns are read with the old cached Y size, then the value
        /// is rebuilt against the new Y size.
        /// </summary>
        protected override void OnWallPixelSizeChanging(WallPixelSizeChangingMessage obj)
        {
            if (GuideLine?.ShouldUpdateWallPixelSize(obj) == true)
            {
                base.OnWallPixelSizeChanging(obj);

                // update canvas start point Y based on the start Y value in microns
                GuideLine.Value = Application.MicronsToCanvasPoints(StartPositionY, obj.YPixelSize);
            }
        }

        /// <summary>
        /// Fixed at half the canvas width, negated, so a horizontal line always starts at the left
        /// edge.
        /// </summary>
        public override int StartPositionX => WallPixelHelper.WallPixelsToMicrons(CurrentVideoWall.EditorCanvasWidth / 2) * -1;

        public override int StartPositionY
        {
            get => (int)Application.CanvasPointsToMicrons(GuideLine.Value, CurrentWallYPixelSize, CurrentVideoWall.EditorPixelMode);
            set
            {
                // Typed positions publish a change message, unlike drag deltas.
                GuideLine.Value = Application.MicronsToCanvasPoints(value, CurrentWallYPixelSize);
                RaisePropertyChanged(nameof(StartPositionY));

                Messenger?.Publish(new GuideLinePositionChangedMessage(this, GuideLine));
            }
        }
	}
}
