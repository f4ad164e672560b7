/*
 * Vertical guideline positioned along X: GuideLine.Value holds its canvas X, StartPositionX shows
 * it in microns, and StartPositionY is fixed at minus half the editor canvas height in microns.
 * Horizontal drags add converted canvas points to Value, while assigning StartPositionX converts
 * microns back and publishes a position-changed message.
 */
using Panther.Core.Model;

namespace Panther.Core.ViewModels.GuideLines
{
    public class VerticalGuideLineViewModel : GuideLineViewModel
    {
        public override void SetHorizontalChange(double change)
        {
            base.SetHorizontalChange(change);

            // Since horizontal is just left and right. Update the value in wall pixels only
            var change2 = Application.WallPixelsToCanvasPoints(change, CurrentVideoWall.WallXPixelSize);
            GuideLine.Value += change2;

            RaisePropertyChanged(nameof(StartPositionX));
        }

        protected override void OnWallPixelSizeChanging(WallPixelSizeChangingMessage obj)
        {
            if (GuideLine?.ShouldUpdateWallPixelSize(obj) == true)
            {
                base.OnWallPixelSizeChanging(obj);

                // update canvas start point X based on the start X value in microns
                GuideLine.Value = Application.MicronsToCanvasPoints(StartPositionX, obj.XPixelSize);
            }
        }

        public override int StartPositionY
        {
            get => WallPixelHelper.WallPixelsToMicrons(CurrentVideoWall.EditorCanvasHeight / 2) * -1;
        }

        public override int StartPositionX
        {
            get => (int)Application.CanvasPointsToMicrons(GuideLine.Value, CurrentWallXPixelSize, CurrentVideoWall.EditorPixelMode);
            set
            {
                // After Value is set from microns with the cached X size, the change is published
                // so listeners can react to the new position.
                GuideLine.Value = Application.MicronsToCanvasPoints(value, CurrentWallXPixelSize);
                RaisePropertyChanged(nameof(StartPositionX));

                Messenger?.Publish(new GuideLinePositionChangedMessage(this, GuideLine));
            }
        }
	}
}
