/*
 * Declares three feature types that carry only a static string identity, each hiding the base
 * Feature's ID with `new` so the type exposes its own.
 */
using Panther.Core.Features;

namespace Panther.Core.ViewModels.Editor.EditorContext
{
    public class PreviewVideoFeature : Feature, IIdentifiable
    {
        public new static Identity ID => "PreviewVideo";
    }

    public class ShowPresetsFeature : Feature, IIdentifiable
    {
        public new static Identity ID => "ShowPresets";
    }

    public class PresetEditorFeature : Feature, IIdentifiable
    {
        public new static Identity ID => "PresetEditor";
    }
}
