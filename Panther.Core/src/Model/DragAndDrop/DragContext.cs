using System;

namespace Panther.Core.Model.DragAndDrop
{
    /// <summary>
    /// What is being dragged; Guid ties the drag to the drop targets that accept it.
    /// </summary>
    public class DragContext
    {
        public object Data { get; set; }

        public Guid Guid { get; set; }
    }
}
