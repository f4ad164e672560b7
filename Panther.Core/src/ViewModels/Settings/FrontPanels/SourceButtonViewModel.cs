/*
 * Lets a front panel button be mapped to a video input, offering a no-input entry first, then
 * every input from the configuration; Save copies the choice back to the button.
 */
using System.Collections.Generic;
using Panther.Core.Model;
using Panther.Core.Model.FrontPanels;


namespace Panther.Core.ViewModels.Settings.FrontPanels
{
	public class SourceButtonViewModel : ButtonViewModelBase
	{
		public IEnumerable<VideoInputConnector> AvailableSources
		{
			get
			{
				yield return InputConnector.NoInputConnector;
				
				foreach (var input in Button.Configuration.AllVideoInputs)
					yield return input;
			}
		}

		private VideoInputConnector _sourceItem;

		public VideoInputConnector SourceItem
		{
			get => _sourceItem;
			set
			{
				_sourceItem = value;
				Messenger?.Publish(new FrontPanelMappingItemSelectionChanged(this));
			}
		}

		public override void Create(FrontPanelButton button)
		{
			base.Create(button);
			// Setting SourceItem here also publishes the selection-changed message.
			SourceItem = Button.Input;
		}

		public override void Save()
		{
            Button.Input = SourceItem;
		}
	}
}
