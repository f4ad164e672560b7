/*
 * Error type carrying fixed code -105, passed to ErrorBase's constructor.
 */
namespace Panther.Core.Messaging.Errors;
    public class ErrorIdentifierTooLong : ErrorBase
    {
        public const int CodeID = -105;

        public ErrorIdentifierTooLong() : base(CodeID) { }
        
    }
