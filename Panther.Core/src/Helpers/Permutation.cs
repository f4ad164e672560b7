using System;
using System.Runtime.CompilerServices;

namespace Panther.Core.Helpers
{
    /// <summary>
    /// Two values handed to ObjectCreator as the arguments, in order, of a created object's Create
    /// method.
    /// </summary>
    public class Permutation<T1, T2> : ITuple
    {
        public Permutation(T1 item1, T2 item2)
        {
            Item1 = item1;
            Item2 = item2;
        }

        public T1 Item1 { get; }

        public T2 Item2 { get; }

        public int Length => 2;

        public object this[int index] => index switch
        {
            0 => Item1,
            1 => Item2,
            _ => throw new IndexOutOfRangeException(),
        };
    }
}
