/*
 * Error type carrying fixed code -125, passed to ErrorBase's constructor.
 */
namespace Panther.Core.Messaging.Errors;
    public class ErrorErrorWritingToField : ErrorBase
    {
        public const int CodeID = -125;

        public ErrorErrorWritingToField() : base(CodeID) { }
        
    }
