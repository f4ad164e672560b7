/*
 * Page code-behind that only loads its XAML. The Region attribute tags the view with the name
 * "Middle".
 */
using Panther.WPF.Controls;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Panther.WPF.Views
{
    [Region("Middle")]
    public partial class MWPMeetingDashboardPageView : BasePageView
    {
        public MWPMeetingDashboardPageView()
        {
            InitializeComponent();
        }
    }
}
