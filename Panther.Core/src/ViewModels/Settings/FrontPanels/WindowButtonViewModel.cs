/*
 * Maps a front panel button to a window, keeping a zero-based WindowIndex over the button's
 * one-based Window: Window 3 loads as index 2, and Save writes 3 back.
 */
using Panther.Core.Model.FrontPanels;

namespace Panther.Core.ViewModels.Settings.FrontPanels
{
	public class WindowButtonViewModel : ButtonViewModelBase
	{
		private int _windowIndex;

		public int WindowIndex
		{
			get => _windowIndex;
			set
			{
				_windowIndex = value;
				Messenger?.Publish(new FrontPanelMappingItemSelectionChanged(this));
			}
		}

		public override void Create(FrontPanelButton button)
		{
			base.Create(button);

			WindowIndex = Button.Window - 1;
		}

		public override void Save()
		{
			Button.Window = WindowIndex + 1;
		}
	}
}
