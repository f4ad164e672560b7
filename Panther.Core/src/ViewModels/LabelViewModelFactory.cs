/*
 * Picks the label view model subclass for a LabelType and builds it through the given model
 * builder, passing initObject along.
 */
using Panther.Core.Devices;
using Panther.Core.Model;

namespace Panther.Core.ViewModels
{
    public class LabelViewModelFactory
    {
        public static LabelViewModel Create(IModelBuilder modelBuilder, LabelType labelType, object initObject = null)
        {
            // NotSet and any other unmatched type give null, so callers need to check the result.
            return labelType switch
            {
                LabelType.Text => modelBuilder.Create<TextLabelViewModel>(initObject),
                LabelType.Image => modelBuilder.Create<ImageLabelViewModel>(initObject),
                LabelType.LiveSource => modelBuilder.Create<LiveSourceLabelViewModel>(initObject),
                LabelType.SourceText => modelBuilder.Create<SourceTextLabelViewModel>(initObject),
                LabelType.TimeCode => modelBuilder.Create<TimeCodeLabelViewModel>(initObject),
                _ => null,
            };
        }
    }
}
