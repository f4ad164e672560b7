// Stand-in for MvvmCross (not served by the package registry here): a container with constructor
// injection (the longest constructor whose parameters it can satisfy) and [MvxInject] property injection.
using System.Reflection;
using MvvmCross.Exceptions;

namespace MvvmCross.IoC
{
    public class MvxIoCResolveException : MvxException
    {
        public MvxIoCResolveException(string message)
            : base(message)
        {
        }
    }

    public class MvxIoCContainer : IMvxIoCProvider
    {
        private readonly Dictionary<Type, Func<object>> _resolvers = new Dictionary<Type, Func<object>>();
        private readonly object _lock = new object();

        public bool CanResolve<T>() where T : class
        {
            return CanResolve(typeof(T));
        }

        public bool CanResolve(Type type)
        {
            lock (_lock)
            {
                return _resolvers.ContainsKey(type);
            }
        }

        public T Resolve<T>() where T : class
        {
            return (T)Resolve(typeof(T));
        }

        public object Resolve(Type type)
        {
            if (!TryResolve(type, out var resolved))
                throw new MvxIoCResolveException($"Failed to resolve type {type.FullName}");

            return resolved;
        }

        public bool TryResolve<T>(out T resolved) where T : class
        {
            var found = TryResolve(typeof(T), out var value);
            resolved = (T)value;
            return found;
        }

        public bool TryResolve(Type type, out object resolved)
        {
            Func<object> resolver;
            lock (_lock)
            {
                _resolvers.TryGetValue(type, out resolver);
            }

            // The resolver runs outside the lock: a type registration constructs, which resolves
            // its own dependencies.
            resolved = resolver?.Invoke();
            return resolver != null;
        }

        public void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class
        {
            Register(typeof(TInterface), () => theObject);
        }

        public void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom
        {
            Register(typeof(TFrom), () => IoCConstruct(typeof(TTo)));
        }

        public TInterface ConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface
        {
            var instance = (TInterface)IoCConstruct(typeof(TType));
            RegisterSingleton(instance);
            return instance;
        }

        public T IoCConstruct<T>() where T : class
        {
            return (T)IoCConstruct(typeof(T));
        }

        /// <summary>
        /// No cycle check: registered types whose constructors need each other recurse until the
        /// stack overflows. MvvmCross's container detects such a circular reference by default and
        /// fails with an exception.
        /// </summary>
        public object IoCConstruct(Type type)
        {
            var arguments = default(object[]);
            var constructor = type.GetConstructors()
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault(c => TryGetArguments(c, out arguments));

            if (constructor == null)
                throw new MvxIoCResolveException($"Failed to construct {type.FullName}: no constructor whose parameters can all be resolved");

            var created = constructor.Invoke(arguments);
            InjectProperties(created);
            return created;
        }

        private void Register(Type type, Func<object> resolver)
        {
            lock (_lock)
            {
                _resolvers[type] = resolver;
            }
        }

        private bool TryGetArguments(ConstructorInfo constructor, out object[] arguments)
        {
            var parameters = constructor.GetParameters();
            arguments = new object[parameters.Length];

            for (var i = 0; i < parameters.Length; i++)
            {
                if (TryResolve(parameters[i].ParameterType, out var value))
                    arguments[i] = value;
                else if (parameters[i].HasDefaultValue)
                    arguments[i] = parameters[i].DefaultValue;
                else
                    return false;
            }

            return true;
        }

        // A property whose type is not registered stays as it is.
        private void InjectProperties(object target)
        {
            var properties = target.GetType()
                .GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(p => p.CanWrite && p.GetCustomAttribute<MvxInjectAttribute>(true) != null);

            foreach (var property in properties)
            {
                if (TryResolve(property.PropertyType, out var value))
                    property.SetValue(target, value);
            }
        }
    }
}
