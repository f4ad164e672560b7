using MvvmCross.Plugin.Messenger;

namespace Panther.Core.Services
{
    /// <summary>
    /// Text clipboard of the application. Copied and cut items are stored as their ID line followed by the
    /// item text. Text from other programs comes through GetExternalText, which a platform may override
    /// to read the system clipboard; here it is the text last set.
    /// </summary>
    public class ClipboardService : IClipboardService
    {
        public const string CopyID = "[COPY]";
        public const string CutID = "[CUT]";

        private readonly IMvxMessenger _messenger;
        private string _text = "";

        public ClipboardService(IMvxMessenger messenger)
        {
            _messenger = messenger;
        }

        string IClipboardService.CopyID => CopyID;

        string IClipboardService.CutID => CutID;

        public virtual void SetText(string value)
        {
            _text = value ?? "";
            _messenger.Publish(new ClipboardSetMessage(this));
        }

        public string GetText()
        {
            return _text;
        }

        public virtual string GetExternalText()
        {
            return _text;
        }
    }
}
