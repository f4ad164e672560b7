namespace Panther.Core.Model.DragAndDrop
{
    /// <summary>
    /// An item dropped in a tree view: the dragged item goes before or after the target item.
    /// </summary>
    public class TreeViewDropInfo
    {
        public TreeViewDropInfo(object source, object target, bool insertBefore)
        {
            Source = source;
            Target = target;
            InsertBefore = insertBefore;
        }

        public object Source { get; }

        public object Target { get; }

        public bool InsertBefore { get; }
    }
}
