/*
 * A messenger message carrying the canvas watch view model whose editing is ending, published
 * before normal mode returns.
 */
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.ViewModels
{
    public class FinishEditingCanvasWatchMessage : MvxMessage
    {
        public CanvasWatchViewModel CanvasWatchViewModel { get; }

        public FinishEditingCanvasWatchMessage(object sender, CanvasWatchViewModel canvasWatchViewModel) : base(sender)
        {
            CanvasWatchViewModel = canvasWatchViewModel;
        }
    }
}
