using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Panther.Core.Devices;
using Panther.Core.Devices.CustomTypeConverters;
using Panther.Core.Model.Animations;

namespace Panther.Core.Model
{
    /// <summary>
    /// A preset: named keyframes that move a canvas's windows to a look over Duration
    /// milliseconds. The unit holds it as "Stbd{n}" with its keyframes under "Stbd{n}.Kfrms"; the
    /// configuration file holds the keyframes as Keyframe child elements.
    /// </summary>
    public class Storyboard : DeviceModel
    {
        public static readonly string NameFormat = "Stbd{0}";

        public const int MaxNameLength = 19;

        /// <summary>
        /// The storyboard of keyframes that belong to none.
        /// </summary>
        public static readonly Storyboard NullStoryboard = new Storyboard();

        private const string KeyframeNodeName = "Keyframe";

        private double _duration;
        private bool _isEditing;
        private bool _hasMissingWindows;
        private bool _isLayoutOnly;

        public Storyboard()
        {
            RaiseEvents = false;
            SetValue(string.Empty, nameof(Name), Operation.DefaultValue, true, true);
            SetValue(Canvas.NoCanvas, nameof(Canvas), Operation.DefaultValue, true, true);
            SetValue(1000d, nameof(PixelScaleX), Operation.DefaultValue, true, true);
            SetValue(1000d, nameof(PixelScaleY), Operation.DefaultValue, true, true);
            RaiseEvents = true;

            Animations = new StoryboardAnimationCollection { Storyboard = this };
        }

        public void Create(DeviceConfiguration configuration, int id)
        {
            Configuration = configuration;
            Number = id;
        }

        #region Identity

        [DoNotResetProperty]
        public int Number
        {
            get => GetValue<int>(nameof(Number));
            set { if (SetValueNoTrackUndo(value, nameof(Number))) RaisePropertyChanged(nameof(FullName)); }
        }

        public override string FullName
        {
            get => string.Format(NameFormat, Number);
            set
            {
                var match = Regex.Match(value ?? string.Empty, @"(?<NUMBER>\d+)");
                if (match.Success)
                {
                    Number = int.Parse(match.Groups["NUMBER"].Value);
                }
            }
        }

        [SerializationOrder(10)]
        public string Name
        {
            get => (string)GetValue(nameof(Name));
            set
            {
                if (SetValue(value ?? string.Empty, nameof(Name)))
                {
                    RaisePropertyChanged(nameof(IsDefined));
                }
            }
        }

        /// <summary>
        /// An unnamed storyboard is a free slot: pushing it removes it from the unit.
        /// </summary>
        public bool IsDefined => !string.IsNullOrEmpty(Name);

        [SerializationOrder(20)]
        [PropertyTypeConverter(typeof(ReferencedCanvasTypeConverter))]
        public Canvas Canvas
        {
            get => (Canvas)GetValue(nameof(Canvas));
            set => SetValue(value ?? Canvas.NoCanvas, nameof(Canvas));
        }

        /// <summary>
        /// The canvas's pixel scale when the preset was made.
        /// </summary>
        [SerializationOrder(30)]
        public double PixelScaleX
        {
            get => (double)GetValue(nameof(PixelScaleX));
            set => SetValue(value, nameof(PixelScaleX));
        }

        [SerializationOrder(40)]
        public double PixelScaleY
        {
            get => (double)GetValue(nameof(PixelScaleY));
            set => SetValue(value, nameof(PixelScaleY));
        }

        #endregion

        #region Animations

        public StoryboardAnimationCollection Animations { get; }

        /// <summary>
        /// MWP: the regions the preset lays out.
        /// </summary>
        public ObservableNotifiableCollection<StoryboardRegion> Regions { get; } = new ObservableNotifiableCollection<StoryboardRegion>();

        public AnimationClock Clock { get; } = new AnimationClock();

        /// <summary>
        /// Length in milliseconds: the last key time. Setting it moves the keyframes in proportion
        /// (all to the new end when the old length was 0).
        /// </summary>
        public double Duration
        {
            get => _duration;
            set
            {
                if (_duration == value)
                {
                    return;
                }

                foreach (var frame in FlattenedIKeyFrames)
                {
                    frame.KeyTime = _duration > 0
                        ? TimeSpan.FromMilliseconds(frame.KeyTime.TotalMilliseconds * value / _duration)
                        : TimeSpan.FromMilliseconds(value);
                }

                Set(ref _duration, value);
            }
        }

        /// <summary>
        /// A layout-only preset animates only the layout group (geometry, not sources); Completed
        /// takes it from the keyframes.
        /// </summary>
        public bool IsLayoutOnly
        {
            get => _isLayoutOnly;
            set => Set(ref _isLayoutOnly, value);
        }

        public IEnumerable<IKeyFrame> FlattenedIKeyFrames => Animations.Values.SelectMany(a => a.Keyframes.Cast<IKeyFrame>());

        /// <summary>
        /// Every keyframe as the unit and the file hold it, animation by animation in evaluation
        /// order and by time within each.
        /// </summary>
        public IEnumerable<Keyframe> FlattenedKeyframes =>
            Animations.Values
                .OrderBy(a => a.OrderIndex)
                .SelectMany(a => a.Keyframes.Cast<IKeyFrame>().OrderBy(k => k.KeyTime), (a, k) => new Keyframe
                {
                    Configuration = Configuration,
                    Storyboard = this,
                    TargetObject = a.TargetObject,
                    TargetPropertyInfo = a.TargetPropertyInfo,
                    KeyTime = k.KeyTime,
                    Value = k.Value,
                    KeyFrameType = k.KeyFrameType
                })
                .ToList();

        public IKeyFrameAnimation SelectedKeyframeAnimation { get; set; }

        public IKeyFrame SelectedKeyFrame { get; set; }

        /// <summary>
        /// Call after keyframes were added or removed: takes the duration from them and tells the
        /// views.
        /// </summary>
        public void Completed()
        {
            var last = FlattenedIKeyFrames.Select(k => k.KeyTime.TotalMilliseconds).DefaultIfEmpty(0).Max();
            Set(ref _duration, last, nameof(Duration));
            IsLayoutOnly = Animations.Count > 0 && Animations.Values.All(a =>
                a.TargetPropertyInfo?.GetCustomAttributes<KeyFrameTypeAttribute>().Any(k => (k.KeyframeGroup & KeyFrameGroup.Layout) != 0) == true);
            RaisePropertyChanged(nameof(Animations));
        }

        /// <summary>
        /// Applies the animated values at the given time (TimeSpan.MaxValue: the final look) to
        /// their windows.
        /// </summary>
        public void Evaluate(TimeSpan time)
        {
            Clock.CurrentTime = time;
            Animations.Evaluate();
        }

        /// <summary>
        /// Applies the animated values at the clock's current time.
        /// </summary>
        public void Evaluate()
        {
            Animations.Evaluate();
        }

        /// <summary>
        /// Removes every animation of the window; true when there were any.
        /// </summary>
        public bool TryRemoveAnimationsWith(Window window)
        {
            var keys = Animations.Where(a => ReferenceEquals(a.Value.TargetObject, window)).Select(a => a.Key).ToList();
            foreach (var key in keys)
            {
                Animations.Remove(key);
            }

            return keys.Count > 0;
        }

        /// <summary>
        /// Frees the slot: no name, no canvas, no keyframes.
        /// </summary>
        public void Clear()
        {
            Name = string.Empty;
            Canvas = Canvas.NoCanvas;
            Animations.Clear();
            Regions.Clear();
            Completed();
        }

        /// <summary>
        /// Makes the destination slot a copy of this preset under the given name; the destination
        /// keeps its number. Call Completed on it afterwards.
        /// </summary>
        public void CopyTo(Storyboard destination, string name)
        {
            destination.Name = name;
            destination.Canvas = Canvas;
            destination.PixelScaleX = PixelScaleX;
            destination.PixelScaleY = PixelScaleY;
            destination.Animations.Clear();
            foreach (var keyframe in FlattenedKeyframes)
            {
                keyframe.Storyboard = destination;
                destination.Animations.Add(keyframe);
            }

            destination.Regions.Clear();
            foreach (var region in Regions)
            {
                destination.Regions.Add(region);
            }
        }

        #endregion

        #region Editing

        public bool IsEditing
        {
            get => _isEditing;
            set => Set(ref _isEditing, value);
        }

        public void StartEditing() => IsEditing = true;

        public void FinishEditing() => IsEditing = false;

        /// <summary>
        /// Ticks the canvas's windows that the preset animates.
        /// </summary>
        public void PrepareCheckedWindows()
        {
            var targets = Animations.Values.Select(a => a.TargetObject).ToHashSet();
            foreach (var window in Canvas.WindowList ?? Enumerable.Empty<Window>())
            {
                window.IsChecked = targets.Contains(window);
            }
        }

        public bool HasMissingWindows
        {
            get => _hasMissingWindows;
            set => Set(ref _hasMissingWindows, value);
        }

        #endregion

        #region Change tracking

        /// <summary>
        /// Hash of the keyframes when last in step with the unit; 0 forces a redefinition.
        /// </summary>
        public int Hash { get; set; }

        /// <summary>
        /// Hash of the name, canvas and scale when last in step with the unit.
        /// </summary>
        public int NameHash { get; set; }

        private string KeyframesText()
            => string.Join(";", FlattenedKeyframes.Select(k => $"{(k.TargetObject as DeviceModel)?.FullName}.{k.TargetProperty},{k.KeyTime.TotalMilliseconds},{k.Value},{k.KeyFrameType}").Order(StringComparer.Ordinal));

        private int KeyframesHash() => KeyframesText().GetHashCode();

        /// <summary>
        /// 0 when both presets have the same name, canvas and keyframes (whatever order they were
        /// added in); otherwise their ordinal order.
        /// </summary>
        public int CompareTo(Storyboard other)
            => string.CompareOrdinal($"{Name}|{Canvas?.FullName}|{KeyframesText()}", other is null ? null : $"{other.Name}|{other.Canvas?.FullName}|{other.KeyframesText()}");

        private int PropertiesHash() => HashCode.Combine(Name, Canvas?.FullName, PixelScaleX, PixelScaleY);

        /// <summary>
        /// What pushing needs: changed keyframes need the storyboard removed and written again,
        /// changed properties only an update.
        /// </summary>
        public (bool requiresRedefinition, bool requiresUpdate) HasWhatChanges()
            => (KeyframesHash() != Hash, PropertiesHash() != NameHash || HasChanges());

        public override void AcceptChanges()
        {
            base.AcceptChanges();
            Hash = KeyframesHash();
            NameHash = PropertiesHash();
        }

        #endregion

        #region Configuration file

        public override void OnSerialise(XElement node, ISerializeManager manager)
        {
            base.OnSerialise(node, manager);

            foreach (var keyframe in FlattenedKeyframes)
            {
                var xKeyframe = new XElement(KeyframeNodeName);
                keyframe.OnSerialise(xKeyframe, manager);
                node.Add(xKeyframe);
            }
        }

        public override void OnDeserialise(XElement node, ISerializeManager manager, params object[] parameters)
        {
            base.OnDeserialise(node, manager, parameters);

            var keyframes = node.Elements(KeyframeNodeName).ToList();
            if (keyframes.Count == 0)
            {
                return;
            }

            Animations.Clear();
            foreach (var xKeyframe in keyframes)
            {
                var keyframe = new Keyframe { Configuration = Configuration, Storyboard = this };
                keyframe.SetFromXElement(xKeyframe);
                Animations.Add(keyframe);
            }

            Completed();
        }

        #endregion
    }
}
