/*
 * Error type with fixed code -157, handed to ErrorBase's constructor.
 */
namespace Panther.Core.Messaging.Errors;
    public class ErrorStoryboardCurrentlyRunning : ErrorBase
    {
        public const int CodeID = -157;

        public ErrorStoryboardCurrentlyRunning() : base(CodeID) { }
        
    }
