/*
 * Error type with fixed code -110, handed to ErrorBase's constructor.
 */
namespace Panther.Core.Messaging.Errors;
    public class ErrorMoreParametersExpected : ErrorBase
    {
        public const int CodeID = -110;

        public ErrorMoreParametersExpected() : base(CodeID) { }

    }
