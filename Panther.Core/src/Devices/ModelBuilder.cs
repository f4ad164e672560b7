/*
 * Creates objects through ObjectCreator, first swapping a requested type for the implementation
 * registered for it with Add, so callers can ask for an interface and get the mapped class.
 * Unmapped types are created as requested, and registering the same interface twice throws.
 */
using Panther.Core.Providers;

namespace Panther.Core.Devices;

public class ModelBuilder : IModelBuilder
{
    private Dictionary<Type, Type> _types = new();

    public Dictionary<Type, Type> Types
    {
        get => _types;
        set => _types = value;
    }

    public void Add<TInterface, TImplementation>() => Types.Add(typeof(TInterface), typeof(TImplementation));

    public object Create(Type type, object? initObject = null)
    {
        if (Types.ContainsKey(type))
        {
            type = Types[type];
        }

        return ObjectCreator.Create(type, initObject);
    }

    public T Create<T>(object? initObject = null) where T : class
    {
        if (Types.ContainsKey(typeof(T)))
        {
            return (T)ObjectCreator.Create(Types[typeof(T)], initObject);
        }

        return ObjectCreator.Create<T>(initObject);
    }
}
