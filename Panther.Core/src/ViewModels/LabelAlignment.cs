/*
 * Plain holder pairing a horizontal and a vertical alignment with an integer label position index,
 * all set through the constructor and writable afterwards.
 */
using Panther.Core.Model;

namespace Panther.Core.ViewModels
{
    public class LabelAlignment
    {
        public HorizontalAlignment HorizontalAlignment { get; set; }

        public VerticalAlignment VerticalAlignment { get; set; }

        public int LabelPositioniIndex { get; set; }

        public LabelAlignment(HorizontalAlignment hAlign, VerticalAlignment vAlign, int labelPosition)
        {
            this.HorizontalAlignment = hAlign;
            this.VerticalAlignment = vAlign;
            this.LabelPositioniIndex = labelPosition;
        }
    }
}
