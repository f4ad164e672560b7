/*
 * Exposes closing state flags plus the Closing and Closed notification methods.
 */
namespace Panther.Core.MVVM
{
    public interface IClosable
    {
        bool IsClosing { get; }

        bool IsClosed { get; }

        void Closing();

        void Closed();

    }
}
