using Panther.Core.Devices.Scoping;
using Panther.Core.Model;
using Panther.Core.Services;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.EdgeBlend
{
    /// <summary>
    /// Keeps the two outputs of one overlap pair in step: when either output's overlap values
    /// change outside an overlap update, the blend positions and overlaps of both are recomputed.
    /// </summary>
    public class EdgeBlendSetupViewModel : BaseViewModel
    {
        private EdgeBlendOverlapPair _edgeBlendOverlapPair;
        public EdgeBlendSetupViewModel()
        { }

        /// <summary>
        /// If the EdgeBlendOverlapPair had one of its members updates, like Output1 or Output2, we need to reinitialize the object
        /// so that we can properly subscribe to the new members.  When we manually set it here and call back to the UI, the controls will
        /// rebind to the new instances.
        /// </summary>
        public EdgeBlendOverlapPair EdgeBlendOverlapPair
        {
            get { return _edgeBlendOverlapPair; }
            private set
            {
                // The previous pair's outputs are released first, so they stop calling back into
                // this view model after a replacement.
                if (_edgeBlendOverlapPair?.Output1?.ItemT is VideoOutputConnector previous1)
                {
                    previous1.PropertyChanged -= Output_PropertyChanged;
                }

                if (_edgeBlendOverlapPair?.Output2?.ItemT is VideoOutputConnector previous2)
                {
                    previous2.PropertyChanged -= Output_PropertyChanged;
                }

                _edgeBlendOverlapPair = value;

                if (_edgeBlendOverlapPair?.Output1?.ItemT is VideoOutputConnector output1)
                {
                    output1.PropertyChanged += Output_PropertyChanged;
                }

                if (_edgeBlendOverlapPair?.Output2?.ItemT is VideoOutputConnector output2)
                {
                    output2.PropertyChanged += Output_PropertyChanged;
                }

                // Raised after subscribing so that controls rebinding to the new pair see outputs
                // that are already wired.
                RaisePropertyChanged(nameof(EdgeBlendOverlapPair));
            }
        }

        /// <summary>
        /// Unsubscribes from the current pair's outputs; outputs of a pair replaced earlier were
        /// released when it was replaced.
        /// </summary>
        protected override void OnDisposeManaged()
        {
            if (_edgeBlendOverlapPair?.Output1?.ItemT is VideoOutputConnector output1)
            {
                output1.PropertyChanged -= Output_PropertyChanged;
            }

            if (_edgeBlendOverlapPair?.Output2?.ItemT is VideoOutputConnector output2)
            {
                output2.PropertyChanged -= Output_PropertyChanged;
            }

            base.OnDisposeManaged();
        }

        private void Output_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // IsSettingOverlap is set while this class writes overlap values itself, which stops
            // those writes from re-entering UpdateOverlapValues.
            if (sender is VideoOutputConnector output && 
                output.IsSettingOverlap == false)
            {
                var propertyToChangeSet = new[]
                {
                nameof(output.LeftOverlap),
                nameof(output.RightOverlap),
                nameof(output.TopOverlap),
                nameof(output.BottomOverlap),
            };

                if (propertyToChangeSet.Contains(e.PropertyName))
                {
                    UpdateOverlapValues();
                }
            }
        }

        private bool _showEdgeBlendSetupControl;
        public bool ShowEdgeBlendSetupControl
        {
            get { return _showEdgeBlendSetupControl; }
            set
            {
                _showEdgeBlendSetupControl = value;
                RaisePropertyChanged(nameof(ShowEdgeBlendSetupControl));
            }
        }

        /// <summary>
        /// These pass-throughs throw if read before EdgeBlendOverlapPair is set; it has no public
        /// setter.
        /// </summary>
        public bool IsEdgeBlendEnabled
        {
            get { return EdgeBlendOverlapPair.IsEdgeBlendEnabled; }
        }

        public bool HasOverlapChanged
        {
            get { return EdgeBlendOverlapPair.HasOverlapChanged; }
        }

        /// <summary>
        /// All these get properties are required, they use this naming convention so that we can build the USA pairing with the pair index
        /// </summary>
        public double EdgeBlendAreaTop
        {
            get { return this.EdgeBlendOverlapPair.EdgeBlendArea.Top; }
        }
        public double EdgeBlendAreaLeft
        {
            get { return this.EdgeBlendOverlapPair.EdgeBlendArea.Left; }
        }

        public double EdgeBlendAreaWidth
        {
            get { return this.EdgeBlendOverlapPair.EdgeBlendArea.Width; }
        }
        public double EdgeBlendAreaHeight
        {
            get { return this.EdgeBlendOverlapPair.EdgeBlendArea.Height; }
        }

        [WCCommand("AddEdgeBlend")]
        public async Task AddEdgeBlend()
        {
            var output1 = EdgeBlendOverlapPair.Output1.ItemT;
            var output2 = EdgeBlendOverlapPair.Output2.ItemT;

            // set the edge blend to show flying edges.
            SetEdgeBlendPosition(output1);
            // Positions must be set before the overlaps because the overlap step runs on the same
            // rotated bounding boxes.
            SetEdgeBlendPosition(output2);

            // figure out which overlap value to use.
            SetEdgeBlendOverlapPosition(output1, output2);

            // Turn on both edge blends.
            output1.InnerGrid = InnerGrid.All;
            output2.InnerGrid = InnerGrid.All;

            // Make sure look at outer gird if it is set to off.
            EnableGridOuterLines(output1);
            EnableGridOuterLines(output2);

            // Only the enabled flag is raised; the overlap and position values notify through the
            // outputs themselves.
            RaisePropertyChanged(nameof(IsEdgeBlendEnabled));
        }

        [WCCommand("RemoveEdgeBlend")]
        public async Task RemoveEdgeBlend()
        {
            RemoveBlendFromPair();
        }

        /// <summary>
        /// I don't like that this is public.  The only reason I made this public is that when the containing overlay
        /// is closed we need a way to tear down the edge blend.  I don't have a way to call RemoveEdgeBlend from the screen.
        /// If this is a issue, perhaps I could make the containing view able to execute the RemoveEdgeBlend command, and
        /// I could search for the view, get the command from the views datacontext, and call execute directly.
        /// </summary>
        public void RemoveBlendFromPair()
        {
            var output1 = EdgeBlendOverlapPair.Output1.ItemT;
            var output2 = EdgeBlendOverlapPair.Output2.ItemT;

            // Only the side facing the other output is cleared, so a blend this output shares with
            // a different neighbour stays in place.
            RemovedEdgeBlendFromOutputSide(output1, EdgeBlendOverlapPair.Output1OverlapSide);
            RemovedEdgeBlendFromOutputSide(output2, EdgeBlendOverlapPair.Output2OverlapSide);

            RaisePropertyChanged(nameof(IsEdgeBlendEnabled));
        }

        /// <summary>
        /// This method removes the outer grid and inner grid edge blend sides to remove an
        /// edge blend setting from the provided VideoOutputConnector.
        /// </summary>
        /// <param name="output">VideoOutputConnector to remove edge blend from.</param>
        /// <param name="sideToRemove">EdgeBlendPairOverlapSide of the VideoOutputConnector to remove edge blend from.</param>
        private void RemovedEdgeBlendFromOutputSide(VideoOutputConnector output, EdgeBlendPairOverlapSide sideToRemove)
        {
            // Writing inside the ignore scope stops Output_PropertyChanged from recomputing the
            // overlap that is being cleared.
            using (new IgnoreEdgeBlendOverlapChange(output))
            {
                switch (sideToRemove)
                {
                    case EdgeBlendPairOverlapSide.Left:
                        output.LeftOverlap = 0;
                        break;
                    case EdgeBlendPairOverlapSide.Top:
                        output.TopOverlap = 0;
                        break;
                    case EdgeBlendPairOverlapSide.Right:
                        output.RightOverlap = 0;
                        break;
                    case EdgeBlendPairOverlapSide.Bottom:
                        output.BottomOverlap = 0;
                        break;
                }

                // The edge blend on the output is reset only after all four sides are zero, which
                // means every pair it belonged to has been removed.
                if (output.LeftOverlap == 0 && output.RightOverlap == 0 && output.TopOverlap == 0 && output.BottomOverlap == 0)
                {
                    output.ResetEdgeBlend(false);
                }
            }
        }

        /// <summary>
        /// This method goes through the pairs and if it detects a change in the blend box,
        /// updates the query tools numbers.
        /// </summary>
        public void UpdateOverlapValues()
        {
            var output1 = EdgeBlendOverlapPair.Output1.ItemT;
            var output2 = EdgeBlendOverlapPair.Output2.ItemT;

            SetEdgeBlendPosition(output1);
            SetEdgeBlendPosition(output2);
            SetEdgeBlendOverlapPosition(output1, output2);
        }

        /// <summary>
        /// This method takes in a VideoOutputConnector and sets the left, top, right and bottom EdgeBlendPos
        /// values for it based off the BoundingBox (Represents the rotated rectangle) that is the size of the window.
        /// This is required as the Image viewer will perform the rotation for us.  
        /// </summary>
        /// <param name="output"></param>
        private void SetEdgeBlendPosition(VideoOutputConnector output)
        {
            // Width and Height are halved around the centre to get the unrotated top-left corner;
            // for example centre 960,540 with size 1920x1080 gives 0,0.
            var outputRegion = new TransformableRect(output.CenterX - (output.Width / 2), output.CenterY - (output.Height / 2), output.Width, output.Height);
            // The axis-aligned bounds of the rotated rectangle are used because the image viewer
            // applies the rotation itself.
            outputRegion.RotateTransform(output.Rotation);
            var primaryBoundingBox = outputRegion.BoundingBox;

            //The terminal will get goofed up if we send these none changed values back to the device
            if (output.LeftEBPos != primaryBoundingBox.Left)
            {
                // Each edge is pulled in by one pixel; a left bound of 0 and a right bound of 1920
                // become 1 and 1919. After that the stored value never equals the bound again, so
                // the write repeats on every call.
                output.LeftEBPos = (int)primaryBoundingBox.Left + 1; //Attempt to fix grid mis-drawing
            }

            if (output.RightEBPos != primaryBoundingBox.Right)
            {
                output.RightEBPos = (int)primaryBoundingBox.Right - 1; //Attempt to fix grid mis-drawing
            }

            if (output.TopEBPos != primaryBoundingBox.Top)
            {
                output.TopEBPos = (int)primaryBoundingBox.Top + 1; //Attempt to fix grid mis-drawing
            }

            if (output.BottomEBPos != primaryBoundingBox.Bottom)
            {
                output.BottomEBPos = (int)primaryBoundingBox.Bottom - 1; //Attempt to fix grid mis-drawing
            }
        }

        private void EnableGridOuterLines(VideoOutputConnector output)
        {
            // The mode and outer grid are changed together only when the mode is not Normal; an
            // output already in Normal keeps its outer grid setting.
            if (output.EdgeBlendMode != EdgeBlend_Mode.Normal)
            {
                output.EdgeBlendMode = EdgeBlend_Mode.Normal;

                output.OuterGrid = OuterGrid.On;
            }
        }

        private void SetEdgeBlendOverlapPosition(VideoOutputConnector output1, VideoOutputConnector output2)
        {
            // Both outputs are changed here, so both must ignore their own change notifications or
            // each write would trigger a new round of updates.
            using (new IgnoreEdgeBlendOverlapChange(output1))
            using (new IgnoreEdgeBlendOverlapChange(output2))
            {
                var TransformableRect = new TransformableRect(output1.CenterX - (output1.Width / 2), output1.CenterY - (output1.Height / 2), output1.Width, output1.Height);
                TransformableRect.RotateTransform(output1.Rotation);

                var XOverlapLeft = EdgeBlendOverlapPair.XOverlapLeft;
                var XOverlapRight = EdgeBlendOverlapPair.XOverlap;
                var YOverlapTop = EdgeBlendOverlapPair.YOverlapTop;
                var YOverlapBottom = EdgeBlendOverlapPair.YOverlap;

                // The smaller overlap extent decides the blend direction; a tall narrow overlap
                // blends left and right. If the two are equal, both branches run and both axes get
                // overlap values.
                if (XOverlapRight == Math.Min(XOverlapRight, YOverlapBottom))
                {
                    // When the overlap's left edge matches output1's left bound, output1 lies to
                    // the right of output2, so output1 is given the left overlap.
                    if (XOverlapLeft == TransformableRect.BoundingBox.Left)
                    {
                        output1.LeftOverlap = (int)XOverlapRight;
                        output2.RightOverlap = (int)XOverlapRight;
                    }
                    else
                    {
                        output1.RightOverlap = (int)XOverlapRight;
                        output2.LeftOverlap = (int)XOverlapRight;
                    }
                }

                if (YOverlapBottom == Math.Min(XOverlapRight, YOverlapBottom))
                {
                    // Same test on the vertical axis: a matching top edge means output1 is below
                    // output2.
                    if (YOverlapTop == TransformableRect.BoundingBox.Top)
                    {
                        output1.TopOverlap = (int)YOverlapBottom;
                        output2.BottomOverlap = (int)YOverlapBottom;
                    }
                    else
                    {
                        output1.BottomOverlap = (int)YOverlapBottom;
                        output2.TopOverlap = (int)YOverlapBottom;
                    }
                }
            }
        }
    }
}
