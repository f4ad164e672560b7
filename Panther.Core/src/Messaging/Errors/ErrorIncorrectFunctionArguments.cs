/*
 * Error type with fixed code -141, handed to ErrorBase's constructor.
 */
namespace Panther.Core.Messaging.Errors;
    public class ErrorIncorrectFunctionArguments : ErrorBase
    {
        public const int CodeID = -141;

        public ErrorIncorrectFunctionArguments() : base(CodeID) { }
        
    }
