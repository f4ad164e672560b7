using System;

namespace Panther.Core.Model.Animations
{
    /// <summary>
    /// The time a storyboard is evaluated at; TimeSpan.MaxValue is its end.
    /// </summary>
    public class AnimationClock
    {
        public TimeSpan CurrentTime { get; set; }
    }
}
