/*
 * Error type carrying fixed code -113, passed to ErrorBase's constructor.
 */
namespace Panther.Core.Messaging.Errors;
    public class ErrorUnrecognisedFieldName : ErrorBase
    {
        public const int CodeID = -113;

        public ErrorUnrecognisedFieldName() : base(CodeID) { }
        
    }
