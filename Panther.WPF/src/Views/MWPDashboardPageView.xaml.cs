/*
 * Code-behind for a dashboard page view, tagged with a Region attribute naming Middle, that only
 * loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace Panther.WPF.Views
{
	[Region("Middle")]
	public partial class MWPDashboardPageView : BasePageView
	{
		public MWPDashboardPageView()
		{
			InitializeComponent();
		}
	}
}
