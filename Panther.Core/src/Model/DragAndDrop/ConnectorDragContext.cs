namespace Panther.Core.Model.DragAndDrop
{
    /// <summary>
    /// An asset dragged onto the wall editor; DropLocation is set where it is dropped.
    /// </summary>
    public class ConnectorDragContext : DragContext
    {
        public ConnectorDragContext(object data)
        {
            Data = data;
        }

        public PortablePoint DropLocation { get; set; }
    }

    /// <summary>
    /// A window source dragged onto the wall, placed with the given scaler type.
    /// </summary>
    public class InputDragContext : ConnectorDragContext
    {
        public InputDragContext(object data, WindowScalerType scalerType)
            : base(data)
        {
            ScalerType = scalerType;
        }

        public WindowScalerType ScalerType { get; }
    }

    /// <summary>
    /// An output dragged onto the wall.
    /// </summary>
    public class OutputDragContext : ConnectorDragContext
    {
        public OutputDragContext(object data)
            : base(data)
        {
        }
    }

    /// <summary>
    /// A label dragged onto the wall.
    /// </summary>
    public class LabelAssetDragContext : ConnectorDragContext
    {
        public LabelAssetDragContext(object data)
            : base(data)
        {
        }
    }
}
