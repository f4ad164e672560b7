/*
 * Source-text label that reuses the text label's sizing and canvas setup. It keeps its own text,
 * starting as "[none]", with change notification instead of writing to Label.Text.
 */
using Panther.Core.Model;

namespace Panther.Core.ViewModels
{
    public class SourceTextLabelViewModel : TextLabelViewModel
    {
        private string _labelText = "[none]";

        public override string IconString => "\uE02F";
        public override string ToolTip => "Source Text Label";
        public override LabelType LabelType => LabelType.SourceText;

        public override string LabelText
        {
            get => _labelText;
            set => SetProperty(ref _labelText, value);
        }

        public override string ToString()
        {
            return "Text Source Label";
        }
    }
}
