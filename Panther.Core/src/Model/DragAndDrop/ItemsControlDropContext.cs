namespace Panther.Core.Model.DragAndDrop
{
    /// <summary>
    /// An item of a list dropped back into that list at InsertIndex.
    /// </summary>
    public class ItemsControlDropContext
    {
        public object Data { get; set; }

        public int InsertIndex { get; set; }
    }
}
