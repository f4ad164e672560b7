/*
 * Error type carrying fixed code -129, passed to ErrorBase's constructor.
 */
namespace Panther.Core.Messaging.Errors;
    public class ErrorNotLoggedIn : ErrorBase
    {
        public const int CodeID = -129;

        public ErrorNotLoggedIn() : base(CodeID) { }
        
    }
