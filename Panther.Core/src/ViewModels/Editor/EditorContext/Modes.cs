/*
 * Declares the editor's feature identities and the edit modes that switch them. Each feature class
 * carries only a static string ID. Each mode has its own ID and, in its constructor, registers a
 * true or false override for a set of features by their IDs. A mode gives no override to features
 * it does not name, and the Mode alias pins the base type to Panther.Core.Features.Mode.
 */
using Panther.Core.Features;
using Panther.Core.Model;
using Mode = Panther.Core.Features.Mode;

namespace Panther.Core.ViewModels.Editor.EditorContext
{
    #region Features
    public class WindowSourceCropFeature : Feature, IIdentifiable
    {
        /// <summary>
        /// Several feature IDs share their strings with mode IDs (WindowSourceCrop, CanvasWatch,
        /// LabelEditor, EdgeBlend), but features and modes are separate types.
        /// </summary>
        public static Identity ID => "WindowSourceCrop";
    }

    public class CanvasWatchFeature : Feature, IIdentifiable
    {
        public static Identity ID => "CanvasWatch";
    }

    public class LabelEditorFeature : Feature, IIdentifiable
    {
        public static Identity ID => "LabelEditor";
    }

    public class ShowVideoFeature : Feature, IIdentifiable
    {
        public static Identity ID => "ShowVideo";
    }

    public class PixelModeFeature : Feature, IIdentifiable
    {
        public static Identity ID => "PixelMode";
    }

    public class EdgeBlendFeature : Feature, IIdentifiable
    {
        public static Identity ID => "EdgeBlend";
    }

    public class AllowItemRotationFeature : Feature, IIdentifiable
    {
        public static Identity ID => "AllowItemRotation";
    }

    public class AllowAddDisplayFeature : Feature, IIdentifiable
    {
        public static Identity ID => "AllowAddDisplay";
    }

    public class AllowMultiSelectionFeature : Feature, IIdentifiable
    {
        public static Identity ID => "AllowMultiSelection";
    }
    #endregion

    #region Modes
    public class NormalMode : Mode, IIdentifiable
    {
        public static Identity ID => "Normal";
        /// <summary>
        /// Normal mode turns on nine features. ShowVideo, AllowItemRotation and AllowMultiSelection
        /// are the features declared in this file that it leaves without an override.
        /// </summary>
        public NormalMode()
        {
            AddFeatureOverride(PreviewVideoFeature.ID, true);
            AddFeatureOverride(ShowPresetsFeature.ID, true);
            AddFeatureOverride(PresetEditorFeature.ID, true);
            AddFeatureOverride(WindowSourceCropFeature.ID, true);
            AddFeatureOverride(CanvasWatchFeature.ID, true);
            AddFeatureOverride(LabelEditorFeature.ID, true);
            AddFeatureOverride(PixelModeFeature.ID, true);
            AddFeatureOverride(EdgeBlendFeature.ID, true);
            AddFeatureOverride(AllowAddDisplayFeature.ID, true);
        }
    }

    public class WindowSourceCropMode : Mode, IIdentifiable
    {
        public static Identity ID => "WindowSourceCrop";
        /// <summary>
        /// Enables window source crop and switches off pixel mode and adding displays.
        /// </summary>
        public WindowSourceCropMode() 
        {
            AddFeatureOverride(WindowSourceCropFeature.ID, true);
            AddFeatureOverride(PixelModeFeature.ID, false);
            AddFeatureOverride(AllowAddDisplayFeature.ID, false);
        }
    }

    public class PresetEditorMode : Mode, IIdentifiable
    {
        public static Identity ID => "PresetEditor";
        /// <summary>
        /// Turns on presets and the preset editor and switches off adding displays.
        /// </summary>
        public PresetEditorMode() 
        {
            AddFeatureOverride(ShowPresetsFeature.ID, true);
            AddFeatureOverride(PresetEditorFeature.ID, true);
            AddFeatureOverride(AllowAddDisplayFeature.ID, false);
        }
    }

    public class CanvasWatchMode : Mode, IIdentifiable
    {
        public static Identity ID => "CanvasWatch";
        public CanvasWatchMode() 
        {
            AddFeatureOverride(CanvasWatchFeature.ID, true);
        }
    }

    public class PreviewVideoMode : Mode, IIdentifiable
    {
        public static Identity ID => "PreviewVideo";
        /// <summary>
        /// Turns the preview feature on and ShowVideo off.
        /// </summary>
        public PreviewVideoMode() 
        {
            AddFeatureOverride(PreviewVideoFeature.ID, true);
            AddFeatureOverride(ShowVideoFeature.ID, false);
        }
    }

    public class LabelEditorMode : Mode, IIdentifiable
    {
        public static Identity ID => "LabelEditor";
        /// <summary>
        /// Enables the label editor and switches off multi-selection.
        /// </summary>
        public LabelEditorMode() 
        {
            AddFeatureOverride(LabelEditorFeature.ID, true);
            AddFeatureOverride(AllowMultiSelectionFeature.ID, false);
        }
    }

    public class EdgeBlendMode : Mode, IIdentifiable
    {
        public static Identity ID => "EdgeBlend";
        /// <summary>
        /// The edge-blend properties page switches to this mode by its ID when navigated to, and
        /// back to NormalMode when left. This mode turns on only the edge-blend feature.
        /// </summary>
        public EdgeBlendMode() 
        {
            AddFeatureOverride(EdgeBlendFeature.ID, true);
        }
    }
    #endregion
}
