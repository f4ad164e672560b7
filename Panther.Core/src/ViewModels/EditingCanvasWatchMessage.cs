/*
 * A messenger message carrying the canvas watch view model that has just entered editing mode.
 */
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.ViewModels
{
    public class EditingCanvasWatchMessage : MvxMessage
    {
        public CanvasWatchViewModel CanvasWatchViewModel { get; }

        public EditingCanvasWatchMessage(object sender, CanvasWatchViewModel canvasWatchViewModel) : base(sender)
        {
            CanvasWatchViewModel = canvasWatchViewModel;
        }
    }
}
