/*
 * Error type whose constructor passes fixed code -158 to ErrorBase; the constant exposes it.
 */
namespace Panther.Core.Messaging.Errors;
    public class ErrorFrontPanelCustomPresetEditingInProgess : ErrorBase
    {
        public const int CodeID = -158;

        public ErrorFrontPanelCustomPresetEditingInProgess() : base(CodeID) { }
        
    }
