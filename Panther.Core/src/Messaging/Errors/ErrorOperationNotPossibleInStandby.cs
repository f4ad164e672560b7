/*
 * Error type carrying fixed code -152, passed to the ErrorBase constructor.
 */
namespace Panther.Core.Messaging.Errors;
    public class ErrorOperationNotPossibleInStandby : ErrorBase
    {
        public const int CodeID = -152;

        public ErrorOperationNotPossibleInStandby() : base(CodeID) { }
        
    }
