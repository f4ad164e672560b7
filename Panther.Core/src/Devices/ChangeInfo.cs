/*
 * Records one pending property change on a DeviceModel, with a key built from the item's full name
 * and a property name that a RemapAttribute may override. A record can take a newer value or write
 * its value back to the item, and ChangeInfoOrderComparer sorts records by
 * SerializationOrderAttribute.
 */
using System.Reflection;

using Panther.Core.Devices.Scoping;
using Panther.Core.Helpers;
using Panther.Core.Model;
using Panther.Core.Providers;

namespace Panther.Core.Devices;

public class ChangeInfo
{
    public int    Order    { get; private set; }

    public string Key      { get; private set; }

    public string Value    { get; set; }

    public object ObjectValue { get; private set; }

    public DeviceModel Item { get; private set; }

    public string PropertyName { get; private set; }

    public ChangeInfo(DeviceModel item, string propertyName, string value, object objectValue)
    {
        RemapAttribute p            = item.PropertyAttribute<RemapAttribute>(propertyName);
        string         propertyName2 = p?.Name ?? propertyName;
        // With FullName "W1" and a remap to "Left", Key is "W1.Left", while PropertyName keeps the
        // real property name that AcceptChange writes to.
        Key         = item.FullName + "." + propertyName2;
        Item        = item;
        PropertyName = propertyName;
        Value        = value;
        ObjectValue   = objectValue;

        SerializationOrderAttribute? att = Reflected.PropertyInfo(item, PropertyName).GetCustomAttribute<SerializationOrderAttribute>();
        // Properties without the attribute get int.MaxValue, so they sort after every numbered
        // one.
        Order = att?.OrderNumber ?? int.MaxValue;

    }

    public void AcceptChange() => Item.AcceptChange(PropertyName, ObjectValue!);

    public void Update(ChangeInfo ci)
    {
        Value        = ci.Value;
        ObjectValue = ci.ObjectValue;
    }
}

public class ChangeInfoOrderComparer : IComparer<ChangeInfo>
{
    public static ChangeInfoOrderComparer Instance = new();
    public        int                     Compare(ChangeInfo x, ChangeInfo y) => x.Order.CompareTo(y.Order);
}
