/*
 * Error type carrying fixed code -100, passed to the ErrorBase constructor.
 */
namespace Panther.Core.Messaging.Errors;
    public class ErrorIdentifierOrCommandIsExpected : ErrorBase
    {
        public const int CodeID = -100;

        public ErrorIdentifierOrCommandIsExpected() : base(CodeID) { }
        
    }
