using System.ComponentModel;
using System.Reflection;

namespace Panther.Core.Model.Animations
{
    /// <summary>
    /// Exposes the interface for a KeyFrameAnimation.
    /// </summary>
    public interface IKeyFrameAnimation : INotifyPropertyChanged
    {
        /// <summary>
        /// The object that will be animated.
        /// </summary>
        object TargetObject { get; set; }

        /// <summary>
        /// The name of the property (or properties, for nested properties) to set on the target object.
        /// </summary>
        string TargetProperty { get; }

        /// <summary>
        /// Reflected property info, settable separately from the read-only TargetProperty name.
        /// </summary>
        PropertyInfo TargetPropertyInfo { get; set; }

        /// <summary>
        /// Keyframes are held as an IObservableCollection; OrderIndex orders animations relative to
        /// each other.
        /// </summary>
        IObservableCollection Keyframes { get; set; }
        
        int OrderIndex { get; set; }
    }
}
