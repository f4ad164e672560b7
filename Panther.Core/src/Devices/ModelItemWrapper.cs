using System;
using System.Runtime.CompilerServices;

namespace Panther.Core.Devices
{
    /// <summary>
    /// A model object handed to ObjectCreator as the one argument of a created item's Create method
    /// (a media browser item wrapping its stored model).
    /// </summary>
    public class ModelItemWrapper<T> : ITuple
    {
        public ModelItemWrapper(T item)
        {
            Model = item;
        }

        public T Model { get; }

        public int Length => 1;

        public object this[int index] => index == 0 ? Model : throw new IndexOutOfRangeException();
    }
}
