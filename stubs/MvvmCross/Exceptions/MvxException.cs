// Stand-in for MvvmCross (not served by the package registry here): the library's exception base.
namespace MvvmCross.Exceptions
{
    public class MvxException : Exception
    {
        public MvxException(string message)
            : base(message)
        {
        }

        public MvxException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
