/*
 * Holds one preset button view model per front panel button and flags buttons that point at the
 * same storyboard; HasError is true if any button is flagged.
 */
using System.Collections.Generic;
using System.Linq;
using Panther.Core.Devices;
using Panther.Core.Model.FrontPanels;
using Panther.Core.Providers;
using Panther.Core.Extensions;

namespace Panther.Core.ViewModels.Settings.FrontPanels
{
	public class PresetModeViewModel : MappingModeViewModelBase
	{
		public List<PresetButtonViewModel> Buttons { get; set; } = new List<PresetButtonViewModel>();

		public override bool HasError => Buttons.Any(m => m.HasError);


		public override void Create(DeviceConfiguration configuration)
		{
			base.Create(configuration);

			foreach (var button in FrontPanel.Buttons )
			{
				var buttonViewModel = ObjectCreator.Create<PresetButtonViewModel>(new { button });

				Buttons.Add(buttonViewModel);
			}
		}

		public override void ApplyRules()
		{
			// Example: StoryboardIndex values 1, 2, 1 flag the first and third buttons and clear
			// the second.
			var buttonsWithSameStoryboard = Buttons
				.GroupBy(bvm => bvm.StoryboardIndex)
				.Where(g => g.Count() > 1)
				.SelectMany(g => g);

			Buttons.Except(buttonsWithSameStoryboard).ForEach(b => b.HasError = false);
			buttonsWithSameStoryboard.ForEach(b => b.HasError = true);

			RaisePropertyChanged("HasError");
		}

		public override void Save()
		{
			// Save is delegated to every button in list order.
			Buttons.ForEach(b => b.Save());
		}
	}
}
