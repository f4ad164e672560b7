namespace Panther.Core.Model.DragAndDrop
{
    /// <summary>
    /// Flexible is the only scaler type, and therefore the default.
    /// </summary>
    public enum WindowScalerType
    {
        Flexible,
    }
}
