using System;

namespace Panther.Core.Devices
{
    /// <summary>
    /// Interface for building device model objects.
    /// </summary>
    public interface IModelBuilder
    {
        /// <summary>
        /// Creates an instance of the given type, optionally starting from an initial object.
        /// </summary>
        object Create(Type type, object initObject = null);

        /// <summary>
        /// Generic form of Create, limited to reference types.
        /// </summary>
        T Create<T>(object initObject = null) where T : class;
    }
}
