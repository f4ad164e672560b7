using System.Runtime.CompilerServices;

namespace Panther.Core.DependencyInjection
{
    /// <summary>
    /// The argument of a created object's Create method, handed to ObjectCreator as an init object.
    /// </summary>
    public class Param<T1> : ITuple
    {
        public Param(T1 item1)
        {
            Item1 = item1;
        }

        public T1 Item1 { get; }

        public int Length => 1;

        public object this[int index] => index == 0 ? Item1 : throw new IndexOutOfRangeException();
    }

    /// <summary>
    /// The two arguments of a created object's Create method, in order.
    /// </summary>
    public class Param<T1, T2> : ITuple
    {
        public Param(T1 item1, T2 item2)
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
