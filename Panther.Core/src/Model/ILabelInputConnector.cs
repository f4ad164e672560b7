
/*
 * Contract for a label attached to an input: what it shows (LabelType, Text, ImagePath, or a crop
 * of a video input), how it looks (border, fill, text colour and font) and where it sits (size,
 * margin, alignment).
 */
namespace Panther.Core.Model
{
    public interface ILabelInputConnector
    {
        PortableColor BorderColor { get; set; }
        int BorderThickness { get; set; }
        /// <summary>
        /// The crop rectangle uses int members while Width and Height are doubles, so moving values
        /// between them means converting types.
        /// </summary>
        int CropHeight { get; set; }
        [ApiScriptIgnore]
        VideoInputConnector CropSource { get; set; }
        int CropWidth { get; set; }
        int CropX { get; set; }
        int CropY { get; set; }
        PortableColor FillColor { get; set; }
        PortableColor FillColorTemp { get; set; }
        double Height { get; set; }
        HorizontalAlignment HorizontalAlignment { get; set; }
        string ImagePath { get; set; }
        LabelType LabelType { get; set; }
        int Margin { get; set; }
        [ApiPropertyIgnore]
        [MonitorProperty("InputName")]
        string Name { get; set; }
        string Text { get; set; }
        PortableColor TextColor { get; set; }
        string TextFont { get; set; }
        int TextFontSize { get; set; }
        VerticalAlignment VerticalAlignment { get; set; }
        double Width { get; set; }
    }
}
