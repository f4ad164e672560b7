using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Panther.Core.MVVM;

namespace Panther.Core.Model.Animations
{
    /// <summary>
    /// Something that gives a property's value at a clock time.
    /// </summary>
    public abstract class AnimationTimeline : ObservableObject
    {
        /// <summary>
        /// The value at the clock's time, starting from defaultOriginValue (the property's own
        /// value) before the first keyframe.
        /// </summary>
        public abstract object GetCurrentValue(object defaultOriginValue, AnimationClock clock);
    }

    public class KeyFrameCollection : ObservableCollection<IKeyFrame>, IObservableCollection
    {
    }

    /// <summary>
    /// One animated property of one object: its keyframes by time. Before the first key time the
    /// value moves from the property's own value; after the last it stays at the last frame's.
    /// </summary>
    public abstract class KeyFrameAnimationBase : AnimationTimeline, IKeyFrameAnimation
    {
        private object _targetObject;
        private PropertyInfo _targetPropertyInfo;

        public object TargetObject
        {
            get => _targetObject;
            set => SetProperty(ref _targetObject, value);
        }

        public string TargetProperty => TargetPropertyInfo?.Name;

        public PropertyInfo TargetPropertyInfo
        {
            get => _targetPropertyInfo;
            set
            {
                if (SetProperty(ref _targetPropertyInfo, value))
                {
                    RaisePropertyChanged(nameof(TargetProperty));
                }
            }
        }

        public IObservableCollection Keyframes { get; set; } = new KeyFrameCollection();

        public int OrderIndex { get; set; }

        public override object GetCurrentValue(object defaultOriginValue, AnimationClock clock)
        {
            var frames = Keyframes.Cast<KeyFrameBase>().OrderBy(k => k.KeyTime).ToList();
            if (frames.Count == 0)
            {
                return defaultOriginValue;
            }

            var time = clock?.CurrentTime ?? TimeSpan.Zero;
            var next = frames.FindIndex(k => k.KeyTime > time);
            if (next < 0)
            {
                return frames[^1].Value;
            }

            var start = next == 0 ? TimeSpan.Zero : frames[next - 1].KeyTime;
            var from = next == 0 ? defaultOriginValue : frames[next - 1].Value;
            var span = frames[next].KeyTime - start;
            var progress = span <= TimeSpan.Zero ? 1.0 : (time - start) / span;

            return frames[next].InterpolateValue(from, progress);
        }
    }

    public class Int32AnimationUsingKeyFrames : KeyFrameAnimationBase
    {
    }

    public class DoubleAnimationUsingKeyFrames : KeyFrameAnimationBase
    {
    }

    public class EnumAnimationUsingKeyFrames : KeyFrameAnimationBase
    {
    }

    public class InputAnimationUsingKeyFrames : KeyFrameAnimationBase
    {
    }

    public class PortableColorAnimationUsingKeyFrames : KeyFrameAnimationBase
    {
    }
}
