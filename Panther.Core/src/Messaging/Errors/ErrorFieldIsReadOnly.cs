/*
 * Error type with fixed code -121, handed to ErrorBase's constructor.
 */
namespace Panther.Core.Messaging.Errors;
    public class ErrorFieldIsReadOnly : ErrorBase
    {
        public const int CodeID = -121;

        public ErrorFieldIsReadOnly() : base(CodeID) { }

    }
