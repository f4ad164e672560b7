namespace Panther.Core.Model.Animations
{
    /// <summary>
    /// Maps a normalised time value to an eased value for animations.
    /// </summary>
    public interface IEasingFunction
    {
        /// <summary>
        /// Applies the easing to a normalized time value.
        /// </summary>
        double Ease(double normalizedTime);
    }
}
