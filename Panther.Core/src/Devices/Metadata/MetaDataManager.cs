using System.Collections.Concurrent;
using System.Reflection;
using Panther.Core.Devices.Metadata.Access;

namespace Panther.Core.Devices.Metadata;

/// <summary>
/// Links model types to their metadata classes. An object gets the metadata of the nearest
/// registered type in its class chain, built once per concrete type; a later Register for the
/// same model type replaces the earlier one, so a product manager can override the common one.
/// </summary>
public class MetaDataManager
{
    private readonly Dictionary<Type, Type> _registrations = new();
    private readonly ConcurrentDictionary<Type, ClassMetaData> _metaData = new();

    public void Register<TModel, TMetaData>() where TMetaData : ClassMetaData, new()
    {
        _registrations[typeof(TModel)] = typeof(TMetaData);
        _metaData.Clear();
    }

    public ClassMetaData this[object obj] => this[obj.GetType()];

    public ClassMetaData this[Type modelType] => _metaData.GetOrAdd(modelType, Build);

    /// <summary>
    /// Properties of obj with a rule of type TAccess (DeviceProperty or XmlProperty) for the
    /// direction.
    /// </summary>
    public IEnumerable<PropertyInfo> GetPropertyList<TAccess>(object obj, SerializeDirection direction) where TAccess : PropertyAccess
    {
        return this[obj].GetPropertyList<TAccess>(obj, direction);
    }

    public bool ShouldSerializeProperty<TAccess>(SerializeDirection direction, string propertyName, object obj, object pValue) where TAccess : PropertyAccess
    {
        return this[obj].ShouldSerializeProperty<TAccess>(direction, propertyName, obj, pValue);
    }

    /// <summary>
    /// A type with no registered type in its chain gets an empty rule set.
    /// </summary>
    private ClassMetaData Build(Type modelType)
    {
        var metaData = new ClassMetaData();
        for (var t = modelType; t != null; t = t.BaseType)
        {
            if (_registrations.TryGetValue(t, out var metaDataType))
            {
                metaData = (ClassMetaData)Activator.CreateInstance(metaDataType);
                break;
            }
        }

        metaData.Build(modelType);
        return metaData;
    }
}
