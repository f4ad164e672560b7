using System.Runtime.CompilerServices;

namespace Panther.Core.Devices
{
    /// <summary>
    /// The data of a numbered model item (its configuration and its number), handed to
    /// ObjectCreator as the arguments of the item's Create method.
    /// </summary>
    public class IndexedModelData<TData, TIndex> : ITuple
    {
        public IndexedModelData(TData data, TIndex index)
        {
            Data = data;
            Index = index;
        }

        public TData Data { get; }

        public TIndex Index { get; }

        public int Length => 2;

        public object this[int index] => index switch
        {
            0 => Data,
            1 => Index,
            _ => throw new IndexOutOfRangeException(),
        };
    }
}
