/*
 * Window type that starts with the SourceAlias label format and offers four label formats, built
 * as a new array on each read.
 */
namespace Panther.Core.Model
{
    public class MWPWindow : Window
    {
        public MWPWindow()
        {
            SetValue(LabelFormat.SourceAlias, nameof(LabelFormat));
        }

        public override LabelFormat[] SupportedLabelFormats { get { return new LabelFormat[] { LabelFormat.CustomText, LabelFormat.SourceAlias, LabelFormat.CustomTextSourceAlias, LabelFormat.SourceAliasCustomText }; } }
    }
}
