/*
 * Edits which storyboard a front-panel preset button triggers. The model stores a 1-based Preset
 * and the view uses a 0-based index.
 */
using Panther.Core.Model.FrontPanels;


namespace Panther.Core.ViewModels.Settings.FrontPanels
{
    public class PresetButtonViewModel : ButtonViewModelBase
    {
        private int _storyboardIndex;
        public int StoryboardIndex
        {
            get => _storyboardIndex;
            set
            {
                _storyboardIndex = value;
                Messenger?.Publish(new FrontPanelMappingItemSelectionChanged(this));
            }
        }

        public override void Create(FrontPanelButton button)
        {
            base.Create(button);

            // For example, Preset 3 becomes index 2. Setting the index here also publishes the
            // selection message.
            StoryboardIndex = Button.Preset - 1;
        }

        public override void Save()
        {
            Button.Preset = StoryboardIndex + 1;
        }
    }
}
