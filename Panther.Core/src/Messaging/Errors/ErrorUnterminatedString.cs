/*
 * Error type with fixed code -115, handed to ErrorBase's constructor.
 */
namespace Panther.Core.Messaging.Errors;
    public class ErrorUnterminatedString : ErrorBase
    {
        public const int CodeID = -115;

        public ErrorUnterminatedString() : base(CodeID) { }
        
    }
