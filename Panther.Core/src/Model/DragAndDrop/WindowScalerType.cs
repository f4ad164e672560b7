namespace Panther.Core.Model.DragAndDrop
{
    /// <summary>
    /// Flexible is the default scaler type; Fixed is kept for the older fixed-window units.
    /// </summary>
    public enum WindowScalerType
    {
        Flexible,
        Fixed,
    }
}
