/*
 * Measures how two video outputs overlap so their shared edge can be blended. Each output's
 * rectangle is built from its centre, width and height, rotated, and reduced to an axis-aligned
 * bounding box. The two boxes are intersected to give an overlap origin and extent on each axis.
 * The smaller extent decides whether the outputs meet side by side or one above the other, and
 * which edge of each faces the other. IsEdgeBlendEnabled and HasOverlapChanged compare that
 * measured overlap with the per-side overlap values stored on each output, and every getter
 * recomputes from current geometry.
 */
using Panther.Core.MVVM;
using Panther.Core.Model;
using System;

namespace Panther.Core.ViewModels.EdgeBlend
{
    public class EdgeBlendOverlapPair : MvxModel
    {
        public EdgeBlendOverlapPair(VideoOutputConnectorEditorItemViewModel output1, VideoOutputConnectorEditorItemViewModel output2, PortableRect edgeBlendArea)
        {
            EdgeBlendArea = edgeBlendArea;
            Output1 = output1;
            Output2 = output2;
            // Set once at construction; later changes to the outputs or the area do not alter it.
            ObjectID = GetHashCode();
        }
        
        public int ObjectID { get; private set; }
        public PortableRect EdgeBlendArea { get; set; }
        
        public VideoOutputConnectorEditorItemViewModel Output1 { get; set; }
        public VideoOutputConnectorEditorItemViewModel Output2 { get; set; }
        
        /// <summary>
        /// Side of output 1 that faces output 2. Output2OverlapSide passes the outputs in swapped
        /// order, so each side is measured against that output's own box.
        /// </summary>
        public EdgeBlendPairOverlapSide Output1OverlapSide {
            get {
                return GetEdgeBlendPairOverlapSides(Output1.ItemT, Output2.ItemT);
            }
        }

        public EdgeBlendPairOverlapSide Output2OverlapSide {
            get {
                return GetEdgeBlendPairOverlapSides(Output2.ItemT, Output1.ItemT);
            }
        }

        public PortableRect Output1BoundingBox {
            get {
                VideoOutputConnector o1 = Output1.ItemT;
                // The top-left corner is the centre minus half the size, so centre (960, 540) at
                // 1920x1080 gives (0, 0). Rotated outputs are then compared only by their
                // enclosing axis-aligned boxes.
                TransformableRect rect = new(o1.CenterX - o1.Width / 2, o1.CenterY - o1.Height / 2, o1.Width, o1.Height);
                rect.RotateTransform(o1.Rotation);
                return rect.BoundingBox;
            }
        }

        public PortableRect Output2BoundingBox {
            get {
                VideoOutputConnector o2 = Output2.ItemT;
                TransformableRect rect = new(o2.CenterX - o2.Width / 2, o2.CenterY - o2.Height / 2, o2.Width, o2.Height);
                rect.RotateTransform(o2.Rotation);
                return rect.BoundingBox;
            }
        }

        /// <summary>
        /// The later left edge starts the horizontal intersection and the earlier right edge ends
        /// it. For boxes 0..150 and 100..300 the start is 100 and XOverlap is 150 - 100 = 50, and a
        /// negative result means the boxes do not meet horizontally. YOverlapTop and YOverlap do
        /// the same with top and bottom edges.
        /// </summary>
        public double XOverlapLeft {
            get {
                return Math.Max(Output1BoundingBox.Left, Output2BoundingBox.Left);
            }
        }

        public double XOverlap {
            get {
                return Math.Min(Output1BoundingBox.Right, Output2BoundingBox.Right) - XOverlapLeft;
            }
        }

        public double YOverlapTop {
            get {
                return Math.Max(Output1BoundingBox.Top, Output2BoundingBox.Top);
            }
        }

        public double YOverlap {
            get {
                return Math.Min(Output1BoundingBox.Bottom, Output2BoundingBox.Bottom) - YOverlapTop;
            }
        }

        public bool IsEdgeBlendEnabled {
            get {
                VideoOutputConnector o1 = Output1.ItemT;
                VideoOutputConnector o2 = Output2.ItemT;

                // Blending is off for the pair if either output has its blend mode off or has no
                // layout.
                if ((o1.EdgeBlendMode == EdgeBlend_Mode.Off) || (o2.EdgeBlendMode == EdgeBlend_Mode.Off)) {
                    return false;
                }

                if ((o1.Layout == Layout.NoLayout) || (o2.Layout == Layout.NoLayout)) {
                    return false;
                }

                TransformableRect Rect1 = new(o1.CenterX - o1.Width / 2, o1.CenterY - o1.Height / 2, o1.Width, o1.Height);
                Rect1.RotateTransform(o1.Rotation);

                double XLeft = XOverlapLeft;
                double XWidth = XOverlap;
                double YTop = YOverlapTop;
                double YHeight = YOverlap;

                // The narrower overlap dimension is taken as the seam direction, and a width
                // smaller than or equal to the height means the outputs sit side by side. A
                // negative width means no horizontal contact.
                if (XWidth == Math.Min(XWidth, YHeight)) {
                    if (XWidth < 0) {
                        return false;
                    }
                    // If the overlap starts at output 1's left edge, output 1 is the right-hand
                    // output. Its left overlap and output 2's right overlap must then both be
                    // positive.
                    if (XLeft == Rect1.BoundingBox.Left) {
                        return (o1.LeftOverlap > 0 && o2.RightOverlap > 0);
                    } else {
                        return (o1.RightOverlap > 0 && o2.LeftOverlap > 0);
                    }

                }
                else if (YHeight == Math.Min(XWidth, YHeight)) {
                    if (YHeight < 0) {
                        return false;
                    }
                    if (YTop == Rect1.BoundingBox.Top) {
                        return (o1.TopOverlap > 0 && o2.BottomOverlap > 0);
                    } else {
                        return (o1.BottomOverlap > 0 && o2.TopOverlap > 0);
                    }
                }

                // Reached only when neither comparison holds, which for doubles means a NaN
                // extent.
                return false;
            }
        }

        /// <summary>
        /// A missing layout always counts as changed. Otherwise the pair counts as changed when
        /// either output's stored overlap on its facing side differs from the measured one.
        /// </summary>
        public bool HasOverlapChanged {
            get {
                VideoOutputConnector o1 = Output1.ItemT;
                VideoOutputConnector o2 = Output2.ItemT;

                if ((o1.Layout == Layout.NoLayout) || (o2.Layout == Layout.NoLayout)) {
                    return true;
                }

                return !TestOverlapIsSame(o1, Output1OverlapSide) || !TestOverlapIsSame(o2, Output2OverlapSide);
            }
        }

        /// <summary>
        /// Compares the stored overlap on the given side with the measured extent truncated to int,
        /// so a measured 50.7 matches a stored 50. Side None matches nothing and so counts as
        /// changed.
        /// </summary>
        private bool TestOverlapIsSame(VideoOutputConnector output, EdgeBlendPairOverlapSide side)
        {
            bool isSideSame = false;

            switch (side) {
                case EdgeBlendPairOverlapSide.Left:
                    isSideSame = output.LeftOverlap == (int)XOverlap;
                    break;
                case EdgeBlendPairOverlapSide.Top:
                    isSideSame = output.TopOverlap == (int)YOverlap;
                    break;
                case EdgeBlendPairOverlapSide.Right:
                    isSideSame = output.RightOverlap == (int)XOverlap;
                    break;
                case EdgeBlendPairOverlapSide.Bottom:
                    isSideSame = output.BottomOverlap == (int)YOverlap;
                    break;
            }

            return isSideSame;
        }

        /// <summary>
        /// Uses the same narrower-dimension rule as IsEdgeBlendEnabled but with no sign check, so
        /// boxes that do not intersect still get a side. A tie between width and height resolves to
        /// Left or Right.
        /// </summary>
        private EdgeBlendPairOverlapSide GetEdgeBlendPairOverlapSides(VideoOutputConnector output1, VideoOutputConnector output2)
        {
            TransformableRect Rect2 = new(output2.CenterX - output2.Width / 2, output2.CenterY - output2.Height / 2, output2.Width, output2.Height);
            Rect2.RotateTransform(output2.Rotation);
            TransformableRect Rect1 = new(output1.CenterX - output1.Width / 2, output1.CenterY - output1.Height / 2, output1.Width, output1.Height);
            Rect1.RotateTransform(output1.Rotation);

            PortableRect ClipRect1 = Rect1.BoundingBox;
            PortableRect ClipRect2 = Rect2.BoundingBox;

            double XLeft = Math.Max(ClipRect1.Left, ClipRect2.Left);
            double XWidth = Math.Min(ClipRect1.Right, ClipRect2.Right) - XLeft;
            double YTop = Math.Max(ClipRect1.Top, ClipRect2.Top);
            double YHeight = Math.Min(ClipRect1.Bottom, ClipRect2.Bottom) - YTop;

            if (XWidth == Math.Min(XWidth, YHeight)) {
                // With output1 at 100..300 and output2 at 0..150 on X, and both at 0..100 on Y,
                // width is 50 and height is 100. XLeft 100 equals output1's left, so the result is
                // Left.
                if (XLeft == ClipRect1.Left) {
                    return EdgeBlendPairOverlapSide.Left;
                }
                return EdgeBlendPairOverlapSide.Right;
            }
            else if (YHeight == Math.Min(XWidth, YHeight)) {
                if (YTop == ClipRect1.Top) {
                    return EdgeBlendPairOverlapSide.Top;
                }
                return EdgeBlendPairOverlapSide.Bottom;
            }
            return EdgeBlendPairOverlapSide.None;
        }
    }
}
