/*
 * Builds one SourceButtonViewModel per front panel button after the base Create runs, and saves by
 * letting each button write its chosen input back.
 */
using System.Collections.Generic;
using Panther.Core.Devices;
using Panther.Core.Model.FrontPanels;
using Panther.Core.Providers;

namespace Panther.Core.ViewModels.Settings.FrontPanels
{
	public class SourceModeViewModel : MappingModeViewModelBase
	{
		public List<SourceButtonViewModel> Buttons { get; set; } = new List<SourceButtonViewModel>();

		public override void Create(DeviceConfiguration configuration)
		{
			base.Create(configuration);

			foreach (var button in FrontPanel.Buttons)
			{
				var buttonViewModel = ObjectCreator.Create<SourceButtonViewModel>(new { button });
				Buttons.Add(buttonViewModel);
			}
		}

		public override void Save()
		{
			Buttons.ForEach(b => b.Save());
		}
	}
}
