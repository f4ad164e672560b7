using MvvmCross.Plugin.Messenger;

namespace Panther.Core.Messaging
{
    /// <summary>
    /// One line for the console log: what was sent to or received from the unit, or a note.
    /// MessageNumber ties the lines of one exchange together (0 for notes).
    /// </summary>
    public class MessageProcessorConsoleMessage : MvxMessage
    {
        public string ConsoleMessage { get; private set; }
        public uint MessageNumber { get; private set; }

        public MessageProcessorConsoleMessage(object sender, string consoleMessage, uint messageNumber = 0)
            : base(sender)
        {
            ConsoleMessage = consoleMessage;
            MessageNumber = messageNumber;
        }
    }
}
