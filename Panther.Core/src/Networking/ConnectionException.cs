/*
 * Exception carrying a ConnectionError code. When it wraps an inner exception, Message reports the
 * inner exception's message in place of the empty base text.
 */
namespace Panther.Core.Networking
{
    public class ConnectionException : Exception
    {
        public ConnectionError ConnectionError { get; protected set; }

        public ConnectionException(ConnectionError connectionError)
        {
            ConnectionError = connectionError;
        }
        public ConnectionException(ConnectionError connectionError, Exception innerException)
            : base("", innerException)
        {
            ConnectionError = connectionError;
        }

        public override string Message => InnerException?.Message ?? base.Message;
    }
}
