using System;
using System.Globalization;

namespace Panther.Core.Model.Animations
{
    /// <summary>
    /// A keyframe: the value a property reaches at KeyTime, and how it gets there from the value
    /// before it.
    /// </summary>
    public abstract class KeyFrameBase : IKeyFrame
    {
        private object _value;

        public TimeSpan KeyTime { get; set; }

        public KeyFrameType KeyFrameType { get; set; }

        /// <summary>
        /// Text values (as recorded from an edit) are turned into the frame's value type.
        /// </summary>
        public object Value
        {
            get => _value;
            set => _value = value is string text ? FromText(text) : value;
        }

        /// <summary>
        /// The value at progress 0..1 of the way from the previous value to this frame's.
        /// </summary>
        public abstract object InterpolateValue(object baseValue, double keyFrameProgress);

        protected virtual object FromText(string text) => text;
    }

    /// <summary>
    /// Holds the previous value until the key time, then jumps.
    /// </summary>
    public abstract class DiscreteKeyFrameBase : KeyFrameBase
    {
        public override object InterpolateValue(object baseValue, double keyFrameProgress)
            => keyFrameProgress < 1.0 ? baseValue : Value;
    }

    /// <summary>
    /// Moves from the previous value to this one, shaped by EasingFunction (straight when none).
    /// </summary>
    public abstract class EasingKeyFrameBase : KeyFrameBase
    {
        public IEasingFunction EasingFunction { get; set; }

        public override object InterpolateValue(object baseValue, double keyFrameProgress)
        {
            var progress = EasingFunction?.Ease(keyFrameProgress) ?? keyFrameProgress;
            return baseValue is null || progress >= 1.0 ? Value : Interpolate(baseValue, progress);
        }

        protected abstract object Interpolate(object from, double progress);
    }

    public class DiscreteInt32KeyFrame : DiscreteKeyFrameBase
    {
        protected override object FromText(string text) => int.Parse(text, CultureInfo.InvariantCulture);
    }

    public class DiscreteDoubleKeyFrame : DiscreteKeyFrameBase
    {
        protected override object FromText(string text) => double.Parse(text, CultureInfo.InvariantCulture);
    }

    public class DiscreteEnumKeyFrame : DiscreteKeyFrameBase
    {
    }

    public class DiscreteInputKeyFrame : DiscreteKeyFrameBase
    {
    }

    /// <summary>
    /// An integer eased to the nearest whole number, e.g. 100 to 200 at progress 0.25 is 125.
    /// </summary>
    public class EasingIntKeyFrame : EasingKeyFrameBase
    {
        protected override object FromText(string text) => int.Parse(text, CultureInfo.InvariantCulture);

        protected override object Interpolate(object from, double progress)
        {
            var start = Convert.ToInt32(from, CultureInfo.InvariantCulture);
            return (int)Math.Round(start + ((int)Value - start) * progress);
        }
    }

    /// <summary>
    /// A colour eased channel by channel, alpha included.
    /// </summary>
    public class EasingPortableColorKeyFrame : EasingKeyFrameBase
    {
        protected override object FromText(string text) => PortableColor.Parse(text, false);

        protected override object Interpolate(object from, double progress)
        {
            var start = ((PortableColor)from).ARGB;
            var end = ((PortableColor)Value).ARGB;
            uint argb = 0;
            for (var shift = 0; shift < 32; shift += 8)
            {
                var a = (start >> shift) & 0xFF;
                var b = (end >> shift) & 0xFF;
                argb |= (uint)Math.Round(a + ((double)b - a) * progress) << shift;
            }

            return PortableColor.FromARGB(argb);
        }
    }
}
