using System.Collections;
using System.Collections.Specialized;

namespace Panther.Core.Model.Animations
{
    /// <summary>
    /// A list of untyped items that reports its changes (an animation's keyframes).
    /// </summary>
    public interface IObservableCollection : IList, INotifyCollectionChanged
    {
    }
}
