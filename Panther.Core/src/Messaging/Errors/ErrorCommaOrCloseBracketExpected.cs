/*
 * Error type carrying fixed code -108, passed to the ErrorBase constructor.
 */
namespace Panther.Core.Messaging.Errors;
    public class ErrorCommaOrCloseBracketExpected : ErrorBase
    {
        public const int CodeID = -108;

        public ErrorCommaOrCloseBracketExpected() : base(CodeID) { }
        
    }
