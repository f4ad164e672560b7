/*
 * Chooses and starts the editor item view model for a window from its input. A window with a
 * NoInputConnector input gets a plain WindowEditorItemViewModel. A Label input gets the subclass
 * that matches its LabelType. Any other input, and any unlisted label type, gets a
 * NotSetLabelEditorItemViewModel.
 */
using Panther.Core.Model;
using Panther.Core.Providers;

namespace Panther.Core.ViewModels
{
    public class LabelEditorItemFactory
    {
        public WindowEditorItemViewModel Create(Window w, VideoWallViewModel assignedVideoWall)
        {
            if (w.Input is NoInputConnector)
            {
                return ObjectCreator.CreateAndStart<WindowEditorItemViewModel>(w, assignedVideoWall);
            }
            // Null when the input is not a Label, so non-label inputs fall to the else branch
            // below.
            var labelType = (w.Input as Label)?.LabelType;
            WindowEditorItemViewModel window;

            if (labelType != null)
            {
                // For example, a Label whose LabelType is TimeCode yields a
                // TimeCodeLabelEditorItemViewModel, started with the same window and video wall.
                window = labelType switch
                {
                    LabelType.Text => ObjectCreator.CreateAndStart<TextLabelEditorItemViewModel>(w, assignedVideoWall),
                    LabelType.Image => ObjectCreator.CreateAndStart<ImageLabelEditorItemViewModel>(w, assignedVideoWall),
                    LabelType.LiveSource => ObjectCreator.CreateAndStart<LiveSourceLabelEditorItemViewModel>(w, assignedVideoWall),
                    LabelType.SourceText => ObjectCreator.CreateAndStart<SourceTextLabelEditorItemViewModel>(w, assignedVideoWall),
                    LabelType.TimeCode => ObjectCreator.CreateAndStart<TimeCodeLabelEditorItemViewModel>(w, assignedVideoWall),
                    _ => ObjectCreator.CreateAndStart<NotSetLabelEditorItemViewModel>(w, assignedVideoWall),

                };
            }
            else
            {
                window = ObjectCreator.CreateAndStart<NotSetLabelEditorItemViewModel>(w, assignedVideoWall);
            }

            return window;
        }
    }
}
