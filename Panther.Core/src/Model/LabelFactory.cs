/*
 * Turns a label type id into a new concrete label built by the model builder, which receives
 * initObject unchanged.
 */
using Panther.Core.Devices;

namespace Panther.Core.Model
{
    public class LabelFactory
    {
        /// <summary>
        /// Ids are compared with case-sensitive switch matching, so "TimeCode" builds a
        /// TimecodeLabel but "Timecode" falls to the default.
        /// </summary>
        public Label Create(IModelBuilder modelBuilder, string id, object initObject = null)
        {
            switch (id)
            {
                case TextLabel.LabelTypeID:
                    return modelBuilder.Create<TextLabel>(initObject);
                case ImageLabel.LabelTypeID:
                    return modelBuilder.Create<ImageLabel>(initObject);
                case LiveSourceLabel.LabelTypeID:
                    return modelBuilder.Create<LiveSourceLabel>(initObject);
                case SourceTextLabel.LabelTypeID:
                    return modelBuilder.Create<SourceTextLabel>(initObject);
                case TimecodeLabel.LabelTypeID:
                    return modelBuilder.Create<TimecodeLabel>(initObject);
                case NotSetLabel.LabelTypeID:
                    return modelBuilder.Create<NotSetLabel>(initObject);
                default:
                    // Callers must handle null for any id not listed above.
                    return null;
            }
        }
    }
}
