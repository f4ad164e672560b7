/*
 * Error type with fixed code -145, handed to ErrorBase's constructor.
 */
namespace Panther.Core.Messaging.Errors;
    public class ErrorTooManyUsersLoggedIn : ErrorBase
    {
        public const int CodeID = -145;

        public ErrorTooManyUsersLoggedIn() : base(CodeID) { }
        
    }
