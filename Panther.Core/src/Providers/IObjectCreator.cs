/*
 * Creates objects from a runtime Type or from a generic reference-type argument.
 */
using System;

namespace Panther.Core.Providers
{
    public interface IObjectCreator
    {
        object Create(Type type);

        T Create<T>() where T : class;
    }
}
