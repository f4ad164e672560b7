/*
 * Turns a storyboard's regions into keyframe animations. CreateKeyframes converts each region
 * through MWPWindowValues.From into pixel values for the display size. It then adds seven
 * keyframes per region, all targeting the region's window, and marks the storyboard completed once
 * at the end.
 */
using Panther.Core.Model;
using Panther.Core.Providers;


namespace Panther.Core.Configurations
{
    /// <summary>
    /// Every keyframe it makes is created with the storyboard's Configuration and added to that
    /// storyboard's Animations.
    /// </summary>
    public class MWPRegionStoryboardBuilder
    {   
        #region Public Properties
        public Storyboard Storyboard { get; }
        #endregion

        #region Constructors

        public MWPRegionStoryboardBuilder(Storyboard storyboard)
        {
            Storyboard = storyboard;
        }

        #endregion

        #region Methods
        /// <summary>
        /// All keyframes share one duration. With 4 regions, 28 keyframes are added before
        /// Storyboard.Completed is called.
        /// </summary>
        public void CreateKeyframes(int displayWidth, int displayHeight)
        {
            var duration = 500;
            foreach (var r in Storyboard.Regions)
            {
                var input = MWPWindowValues.From(r, displayWidth, displayHeight);
                CreateKeyframe(input.targetObject, "CanWidth", duration, input.ncw, KeyFrameType.Linear);
                CreateKeyframe(input.targetObject, "CanHeight", duration, input.nch, KeyFrameType.Linear);
                CreateKeyframe(input.targetObject, "CanXCentre", duration, input.ncx, KeyFrameType.Linear);
                CreateKeyframe(input.targetObject, "CanYCentre", duration, input.ncy, KeyFrameType.Linear);
                CreateKeyframe(input.targetObject, "BdrPixWidth", duration, input.nbpw, KeyFrameType.Linear);
                CreateKeyframe(input.targetObject, "BdrRGB", duration, input.nbpc, KeyFrameType.Linear);
                // Z-order uses Discrete interpolation, while size, position and border use Linear.
                CreateKeyframe(input.targetObject, "Zorder", duration, input.nzo, KeyFrameType.Discrete);
            }
            Storyboard.Completed();
        } // CreateKeyframes()

        private void CreateKeyframe(DeviceModel targetObject, string targetProperty, int duration, object value, KeyFrameType interpolation)
        {
            var keyframe = Storyboard.Configuration.ModelBuilder.Create<Keyframe>(new { Storyboard.Configuration });
            // The entry has the form (FullName.Property,duration,value,interpolation), e.g.
            // (<window name>.CanWidth,500,956,Linear). The enum value prints by its name.
            keyframe.StringList = $"({targetObject.FullName}.{targetProperty},{duration},{value},{interpolation})";
            Storyboard.Animations.Add(keyframe);
        }
        #endregion
    } // MWPRegionStoryboardBuilder{}

    public struct MWPWindowValues 
    {
        public Window targetObject { get; set; }
        public int ncw { get; set; }
        public int nch { get; set; }
        public int ncx { get; set; }
        public int ncy { get; set; }
        public int nbpw { get; set; }
        public int nbpc { get; set; }
        public int nzo { get; set; }
 
        /// <summary>
        /// Sizes and centres scale by the display size and truncate to int; width and height then
        /// lose the region border on both sides. Example: Width 0.5 on 1920 with BdrPixWidth 2
        /// gives 960 - 4 = 956, and OutXCentre 0.25 gives 480. Z-order is the window Number minus
        /// one for On regions (window 3 gives 2) and 0 for Off regions.
        /// </summary>
        public static MWPWindowValues From(StoryboardRegion sr, int displayWidth, int displayHeight)
        {
            return new MWPWindowValues()
            {
                ncw = (int)(sr.Width * displayWidth) - sr.Region.BdrPixWidth * 2,
                nch = (int)(sr.Height * displayHeight) - sr.Region.BdrPixWidth * 2,
                ncx = (int)(sr.OutXCentre * displayWidth),
                ncy = (int)(sr.OutYCentre * displayHeight),

                nbpw = 0,
                nbpc = 0,
                targetObject = sr.Region.VideoSource,
                nzo = sr.Region.Status == RegionStatus.On ? sr.Region.VideoSource.Number - 1 : 0,
            };
        }
    }  // MWPWindowValues{}
}
