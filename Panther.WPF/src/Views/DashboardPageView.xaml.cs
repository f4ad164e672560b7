namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for DashboardPageView.xaml
    /// </summary>
    [Region("Middle")]
    public partial class DashboardPageView : BasePageView
    {
        public DashboardPageView()
        {
            InitializeComponent();
        }
    }
}
