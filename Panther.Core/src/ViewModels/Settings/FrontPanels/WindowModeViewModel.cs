/*
 * Builds one WindowButtonViewModel per front panel button after the base Create runs; Save has
 * every button write its window back, converting the zero-based index to the stored one-based
 * number.
 */
using System.Collections.Generic;
using Panther.Core.Model.FrontPanels;
using Panther.Core.Devices;
using Panther.Core.Providers;

namespace Panther.Core.ViewModels.Settings.FrontPanels
{
	public class WindowModeViewModel : MappingModeViewModelBase
	{
		public List<WindowButtonViewModel> Buttons { get; set; } = new List<WindowButtonViewModel>();

		public override void Create(DeviceConfiguration configuration)
		{
			base.Create(configuration);

			foreach (var button in FrontPanel.Buttons)
			{
				var buttonViewModel = ObjectCreator.Create<WindowButtonViewModel>(new { button });

				Buttons.Add(buttonViewModel);
			}
		}

		public override void Save()
		{
			Buttons.ForEach(b => b.Save());
		}

	}
}
