/*
 * Text label that stores its text directly on the Label model. It allows larger content, up to
 * 1024 by 270, permits auto-sizing, and names new labels "TextLabelN".
 */
using System;
using System.Collections.Generic;
using Panther.Core.Model;

namespace Panther.Core.ViewModels
{
    public class TextLabelViewModel : LabelViewModel
    {
        public override string IconString => "\uF1DB";
        public override string ToolTip => "Text Label";
        public override LabelType LabelType => LabelType.Text;
        public override double MaxContentWidth => 1024;
        public override double MaxContentHeight => 270;
        public override bool CanAutoSize => true;
        protected override string DefaultLabelName => "TextLabel";
        public List<string> TextFonts { get; set; }

        public override string LabelText
        {
            // Reads and writes go straight to the model, and no change notification is raised
            // here.
            get => Label.Text;
            set => Label.Text = value;
        }

        public override void CreateLabel(Window window, int canvasPointX, int canvasPointY)
        {
            base.CreateLabel(window, canvasPointX, canvasPointY);
            // The canvas size rounds fractional label sizes up, so a width of 120.2 becomes 121.
            // The border colour and thickness are copied from the label.
            window.CanvasWidth = (int)Math.Ceiling(Width);
            window.CanvasHeight = (int)Math.Ceiling(Height);
            window.BdrRGB = Label.BorderColor;
            window.BdrPixWidth = Label.BorderThickness;
            Label.LabelType = LabelType;
        }

        public override string ToString()
        {
            return "Text Label";
        }
    }
}
