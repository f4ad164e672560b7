using System.Reflection;
using Panther.Core.Devices.Metadata.Access;

namespace Panther.Core.Devices.Metadata;

/// <summary>
/// The access rules of one model type: OnBuild fills this[name].Access for each property, and
/// Build resolves every named property against the model type it is built for.
/// </summary>
public class ClassMetaData
{
    public Type ModelType { get; private set; }

    public Dictionary<string, PropertyMetaData> Properties { get; } = new();

    /// <summary>
    /// Creates the entry on first use, so rules can be added in any order.
    /// </summary>
    public PropertyMetaData this[string propertyName]
    {
        get
        {
            if (!Properties.TryGetValue(propertyName, out var property))
            {
                property = new PropertyMetaData(propertyName);
                Properties.Add(propertyName, property);
            }

            return property;
        }
    }

    public void Build(Type modelType)
    {
        ModelType = modelType;
        OnBuild();

        foreach (var property in Properties.Values)
        {
            property.PropertyInfo = FindProperty(modelType, property.Name);
            property.SerializationOrder = property.PropertyInfo?.GetCustomAttribute<SerializationOrderAttribute>(true)?.OrderNumber ?? int.MaxValue;
        }
    }

    public virtual void OnBuild()
    {
    }

    /// <summary>
    /// The properties of the model type that have a rule of type TAccess for the direction, in
    /// serialisation order; names the model type lacks are left out.
    /// </summary>
    public IEnumerable<PropertyInfo> GetPropertyList<TAccess>(object obj, SerializeDirection direction) where TAccess : PropertyAccess
    {
        return Properties.Values
            .Where(p => p.PropertyInfo != null && p.Allows<TAccess>(direction, obj, () => p.PropertyInfo.GetValue(obj)))
            .OrderBy(p => p.SerializationOrder)
            .Select(p => p.PropertyInfo)
            .ToList();
    }

    public bool ShouldSerializeProperty<TAccess>(SerializeDirection direction, string propertyName, object obj, object pValue) where TAccess : PropertyAccess
    {
        return Properties.TryGetValue(propertyName, out var property) && property.Allows<TAccess>(direction, obj, () => pValue);
    }

    /// <summary>
    /// A property redeclared with new appears once per class; the most derived one is taken.
    /// </summary>
    private static PropertyInfo FindProperty(Type type, string name)
    {
        for (var t = type; t != null; t = t.BaseType)
        {
            var pi = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (pi != null)
            {
                return pi;
            }
        }

        return null;
    }
}

/// <summary>
/// One property's access rules; the property is exchanged in a direction when any rule of that
/// kind and direction applies.
/// </summary>
public class PropertyMetaData
{
    public PropertyMetaData(string name)
    {
        Name = name;
    }

    public string Name { get; }

    public PropertyInfo PropertyInfo { get; set; }

    public int SerializationOrder { get; set; }

    public IList<PropertyAccess> Access { get; } = new List<PropertyAccess>();

    /// <summary>
    /// The value is only fetched for a conditional rule, since reading some properties has side
    /// effects.
    /// </summary>
    public bool Allows<TAccess>(SerializeDirection direction, object obj, Func<object> value) where TAccess : PropertyAccess
    {
        return Access.OfType<TAccess>()
            .Where(a => a.Direction == direction)
            .Any(a => a.Evalutate(obj, a is DeviceConditionalProperty or XmlConditionalProperty ? value() : null));
    }
}
