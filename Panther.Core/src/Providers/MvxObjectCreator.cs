/*
 * Creates objects through the MvvmCross IoC container: the Type form always constructs a new
 * instance, while the generic form returns an instance that the container resolves, if one does,
 * and constructs otherwise.
 */
using System;
using MvvmCross;

namespace Panther.Core.Providers
{
    public class MvxObjectCreator : IObjectCreator
    {
        public object Create(Type type)
        {
            return Mvx.IoCProvider.IoCConstruct(type);
        }
        
        public T Create<T>() where T : class
        {
            if (Mvx.IoCProvider.TryResolve(typeof(T), out object val))
                return (T) val;

            return Mvx.IoCProvider.IoCConstruct<T>();
        }
    }
}
