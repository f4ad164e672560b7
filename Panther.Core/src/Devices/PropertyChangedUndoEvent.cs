using System.Reflection;

namespace Panther.Core.Devices;

/// <summary>
/// A property edit: Undo writes the old value back through the property setter, Redo the new one.
/// </summary>
public class PropertyChangedUndoEvent : UndoEvent
{
    public PropertyChangedUndoEvent(object sender, PropertyInfo propertyInfo, object oldValue, object newValue)
    {
        Sender = sender;
        PropertyInfo = propertyInfo;
        OldValue = oldValue;
        NewValue = newValue;
    }

    public object Sender { get; }

    public PropertyInfo PropertyInfo { get; }

    public object OldValue { get; set; }

    public object NewValue { get; set; }

    public override void Undo()
    {
        PropertyInfo.SetValue(Sender, OldValue);
    }

    public override void Redo()
    {
        PropertyInfo.SetValue(Sender, NewValue);
    }
}
