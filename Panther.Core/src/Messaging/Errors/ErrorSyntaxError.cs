/*
 * Error type carrying fixed code -103, passed to ErrorBase's constructor.
 */
namespace Panther.Core.Messaging.Errors;
    public class ErrorSyntaxError : ErrorBase
    {
        public const int CodeID = -103;

        public ErrorSyntaxError() : base(CodeID) { }

    }
