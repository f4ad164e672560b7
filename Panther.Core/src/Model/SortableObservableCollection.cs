using System.Collections.ObjectModel;

namespace Panther.Core.Model
{
    /// <summary>
    /// The equipment inventories' collection; its callers use only the observable collection
    /// members.
    /// </summary>
    public class SortableObservableCollection<T> : ObservableCollection<T>
    {
    }
}
