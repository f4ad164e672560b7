/*
 * Messenger message carrying a Canvas and a Window alongside its sender.
 */
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.Model
{
	public class WindowAddedMessage : MvxMessage
	{
		public WindowAddedMessage(object sender, Canvas canvas, Window window) : base(sender)
		{
			Canvas = canvas;
			Window = window;
		}

        public Canvas Canvas { get; }
        public Window Window { get; }
	}
}
