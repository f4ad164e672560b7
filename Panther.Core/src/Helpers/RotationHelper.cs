namespace Panther.Core.Helpers
{
    public static class RotationHelper
    {
        /// <summary>
        /// The rotation in degrees brought into 0..359, e.g. -90 gives 270 and 450 gives 90.
        /// </summary>
        public static int NormalizeRotation(int rotation)
        {
            return ((rotation % 360) + 360) % 360;
        }
    }
}
