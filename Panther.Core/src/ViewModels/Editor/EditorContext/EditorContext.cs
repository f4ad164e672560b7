/*
 * Builds the editor's features and edit modes for one device configuration. Create stores the
 * configuration and registers twelve features through EditFeatureFactory, each with its starting
 * enabled flag. It then registers six modes through EditModeFactory, which is given the same
 * FeatureManager so every mode shares it, and switches to the normal mode. Features are registered
 * before the mode factory is made, because that factory takes the feature manager as it stands at
 * that point. ChangeEditMode forwards an identity to the mode manager.
 */
using MvvmCross;
using Panther.Core.Devices;
using Panther.Core.Features;
using Panther.Core.Providers;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Editor.EditorContext
{
	public class EditorContext
	{
		public DeviceConfiguration Configuration { get; set; }
		public FeatureManager FeatureManager { get; set; }
		public ModeManager EditModeManager { get; set; }

		public void Create(DeviceConfiguration configuration)
		{
			Configuration = configuration;
			//Create Features
			FeatureManager = ObjectCreator.Create<FeatureManager>();
			var featureFactory = ObjectCreator.Create<EditFeatureFactory>();
			FeatureManager.Register(featureFactory.Build<PreviewVideoFeature>(true));
			FeatureManager.Register(featureFactory.Build<ShowPresetsFeature>(false));
			FeatureManager.Register(featureFactory.Build<PresetEditorFeature>(false));
			FeatureManager.Register(featureFactory.Build<WindowSourceCropFeature>(false));
			FeatureManager.Register(featureFactory.Build<CanvasWatchFeature>(false));
			FeatureManager.Register(featureFactory.Build<LabelEditorFeature>(false));
			FeatureManager.Register(featureFactory.Build<ShowVideoFeature>(true));
			FeatureManager.Register(featureFactory.Build<PixelModeFeature>(true));
			FeatureManager.Register(featureFactory.Build<EdgeBlendFeature>(false));
			FeatureManager.Register(featureFactory.Build<AllowItemRotationFeature>(true));
			FeatureManager.Register(featureFactory.Build<AllowAddDisplayFeature>(true));
			FeatureManager.Register(featureFactory.Build<AllowMultiSelectionFeature>(true));

			//Create Modes
			EditModeManager = ObjectCreator.Create<ModeManager>();
			// The anonymous object carries the just-filled FeatureManager into the factory's
			// FeatureManager property.
			var modeFactory = ObjectCreator.Create<EditModeFactory>(new { FeatureManager });
			EditModeManager.Register(modeFactory.Build<NormalMode>());
			EditModeManager.Register(modeFactory.Build<WindowSourceCropMode>());
			EditModeManager.Register(modeFactory.Build<CanvasWatchMode>());
			EditModeManager.Register(modeFactory.Build<EdgeBlendMode>());
			EditModeManager.Register(modeFactory.Build<LabelEditorMode>());
			EditModeManager.Register(modeFactory.Build<PresetEditorMode>());
            // Normal mode is selected only once all six modes are registered.
            ChangeEditMode(NormalMode.ID);
		}

		public async Task ChangeEditMode(Identity id)
		{
			await EditModeManager?.ChangeMode(id);
		}
	}

	public class EditFeatureFactory
	{
		public T Build<T>(bool isEnabled) where T : IFeature, IIdentifiable
		{
			// The type is created by reflection with IsEnabled passed as an anonymous-object
			// argument, then cast back to T.
			return (T)ObjectCreator.Create(typeof(T), new { IsEnabled = isEnabled });
		}
	}

	public class EditModeFactory
	{
		public FeatureManager FeatureManager { get; set; }

		public T Build<T>() where T : IMode, IIdentifiable
		{
			// Each mode built here gets this factory's FeatureManager, so all modes read the same
			// feature flags.
			return (T)ObjectCreator.Create(typeof(T), new { FeatureManager });
		}
	}
}
