using Panther.Core.Services;
using Panther.Core.Model;
using Panther.Core.ViewModels;

namespace Panther.Core.ViewModels
{
    /// <summary>
    ///     The snap line view model.
    /// </summary>
    public abstract class SnapLineViewModel : BaseViewModel
    {
        /// <summary>
        /// The snap line
        /// </summary>
        public SnapLine SnapLine { get; protected set; }
        /// <summary>
        /// The current video wall
        /// </summary>
        public VideoWallViewModel CurrentVideoWall { get; protected set; }


        /// <summary>
        /// Updates the snap line.
        /// </summary>
        /// <param name="distance">The distance.</param>
        /// <param name="from">From.</param>
        /// <param name="lineLength">Length of the line.</param>
        /// <param name="fromOffset">From offset.</param>
        /// <param name="toOffset">To offset.</param>
        public void UpdateSnapLine(int distance, PortablePoint from, double lineLength, double fromOffset, double toOffset)
        {
            // SnapLine must be set by a subclass Create call before this is used, or it fails on
            // null.
            SnapLine.Distance = distance;
            SnapLine.From = from;
            SnapLine.LineLength = lineLength;
            SnapLine.FromOffset = fromOffset;
            SnapLine.ToOffset = toOffset;

            RaiseAllPropertiesChanged();
        }


        /// <summary>
        ///     Gets the thickness of the guide line.
        /// </summary>
        public double GuideLineThickness
        {
            get
            {
                // The base width is 3. In WallPixels mode it scales by the horizontal pixel size,
                // which is also used for horizontal lines; for example a pixel size of 2 gives 6.
                var thisThickness = 3d;
                if (CurrentVideoWall.EditorPixelMode == PixelMode.Physical)
                {
                    thisThickness = thisThickness * CurrentVideoWall.WallXPixelSize;
                }

                return thisThickness;
            }
        }

        /// <summary>
        ///     Gets the snap lines from x.
        /// </summary>
        /// <value>
        ///     The snap lines from x.
        /// </value>
        public double FromX
        {
            // Truncated to int before and after conversion, so both the canvas position and the
            // micron result lose their fractions.
            get { return (int)Application.CanvasPointsToMicrons((int)SnapLine.From.X, CurrentVideoWall.WallXPixelSize, CurrentVideoWall.EditorPixelMode); }
        }


        /// <summary>
        ///     Gets the snap lines from y.
        /// </summary>
        /// <value>
        ///     The snap lines from y.
        /// </value>
        public double FromY
        {
            // Uses the vertical pixel size, where FromX uses the horizontal one.
            get { return (int)Application.CanvasPointsToMicrons((int)SnapLine.From.Y, CurrentVideoWall.WallYPixelSize, CurrentVideoWall.EditorPixelMode); }
        }

        /// <summary>
        ///     Gets the editor distance.
        /// </summary>
        /// <value>
        ///     The editor distance.
        /// </value>
        public abstract double EditorDistance { get; }


        /// <summary>
        ///     Gets the orientation of the line.
        /// </summary>
        /// <value>
        ///     The orientation of the line.
        /// </value>
        public abstract LineOrientation LineOrientation { get; }


        /// <summary>
        ///     Gets the editor to offset.
        /// </summary>
        /// <value>
        ///     The editor to offset.
        /// </value>
        public abstract int EditorToOffset { get; }


        /// <summary>
        ///     Gets the editor from offset.
        /// </summary>
        /// <value>
        ///     The editor from offset.
        /// </value>
        public abstract int EditorFromOffset { get; }
    }

    /// <summary>
    ///     The vertical snap line view model.
    /// </summary>
    public class VerticalSnapLineViewModel : SnapLineViewModel
    {
        /// <summary>
        ///     Gets the orientation of the line.
        /// </summary>
        /// <value>
        ///     The orientation of the line.
        /// </value>
        public override LineOrientation LineOrientation
        {
            get { return LineOrientation.Vertical; }
        }


        /// <summary>
        ///     Gets the editor to offset.
        /// </summary>
        /// <value>
        ///     The editor to offset.
        /// </value>
        public override int EditorToOffset
        {
            // Vertical lines run along Y, so their offsets and distance use the vertical pixel
            // size.
            get { return (int)Application.CanvasPointsToWallPixels((int)SnapLine.ToOffset, CurrentVideoWall.WallYPixelSize); }
        }


        /// <summary>
        ///     Gets the editor from offset.
        /// </summary>
        /// <value>
        ///     The editor from offset.
        /// </value>
        public override int EditorFromOffset
        {
            get { return (int)Application.CanvasPointsToWallPixels((int)SnapLine.FromOffset, CurrentVideoWall.WallYPixelSize); }
        }

        /// <summary>
        ///     Gets the editor distance.
        /// </summary>
        /// <value>
        ///     The editor distance.
        /// </value>
        public override double EditorDistance
        {
            get { return Application.CanvasPointsToWallPixels(SnapLine.Distance, CurrentVideoWall.WallYPixelSize); }
        }

        /// <summary>
        /// Creates the specified snapline.
        /// </summary>
        /// <param name="snapline">The snapline.</param>
        /// <param name="currentVideoWall">The current video wall.</param>
        public void Create(VerticalSnapLine snapline, VideoWallViewModel currentVideoWall)
        {
            // No check for null. Every property here reads SnapLine and CurrentVideoWall, so they
            // must be set before the view binds.
            SnapLine = snapline;
            CurrentVideoWall = currentVideoWall;
        }

    }

    /// <summary>
    ///     The horizontal snap line view model.
    /// </summary>
    public class HorizontalSnapLineViewModel : SnapLineViewModel
    {
        /// <summary>
        ///     Gets the orientation of the line.
        /// </summary>
        /// <value>
        ///     The orientation of the line.
        /// </value>
        public override LineOrientation LineOrientation
        {
            get { return LineOrientation.Horizontal; }
        }


        /// <summary>
        ///     Gets the editor to offset.
        /// </summary>
        /// <value>
        ///     The editor to offset.
        /// </value>
        public override int EditorToOffset
        {
            // Horizontal lines run along X, so their offsets and distance use the horizontal pixel
            // size.
            get { return (int)Application.CanvasPointsToWallPixels((int)SnapLine.ToOffset, CurrentVideoWall.WallXPixelSize); }
        }


        /// <summary>
        ///     Gets the editor from offset.
        /// </summary>
        /// <value>
        ///     The editor from offset.
        /// </value>
        public override int EditorFromOffset
        {
            get { return (int)Application.CanvasPointsToWallPixels((int)SnapLine.FromOffset, CurrentVideoWall.WallXPixelSize); }
        }

        /// <summary>
        ///     Gets the editor distance.
        /// </summary>
        /// <value>
        ///     The editor distance.
        /// </value>
        public override double EditorDistance
        {
            get { return Application.CanvasPointsToWallPixels(SnapLine.Distance, CurrentVideoWall.WallXPixelSize); }
        }
        /// <summary>
        /// Creates the specified snapline.
        /// </summary>
        /// <param name="snapline">The snapline.</param>
        /// <param name="currentVideoWall">The current video wall.</param>
        public void Create(HorizontalSnapLine snapline, VideoWallViewModel currentVideoWall)
        {
            SnapLine = snapline;
            CurrentVideoWall = currentVideoWall;
        }
    }

}
