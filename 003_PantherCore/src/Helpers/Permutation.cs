namespace Panther.Core.Helpers
{
    /// <summary>
    /// Two values handed to ObjectCreator as one init object; a created object's Create method
    /// takes them by the parameter names item1 and item2.
    /// </summary>
    public class Permutation<T1, T2>
    {
        public Permutation(T1 item1, T2 item2)
        {
            Item1 = item1;
            Item2 = item2;
        }

        public T1 Item1 { get; }

        public T2 Item2 { get; }
    }
}
