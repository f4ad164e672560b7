/*
 * Error type carrying fixed code -132, passed to ErrorBase's constructor.
 */
namespace Panther.Core.Messaging.Errors;
    public class ErrorInvalidUsernameOrPassword : ErrorBase
    {
        public const int CodeID = -132;

        public ErrorInvalidUsernameOrPassword() : base(CodeID) { }
        
    }
