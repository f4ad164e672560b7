/*
 * Tree node contract: its children plus whether it is expanded.
 */
using System.Collections;

namespace Panther.Core.ViewModels
{
    public interface IHierarchicalItem
    {
        IEnumerable Children { get; }

        bool IsExpanded { get; set; }
    }
}
