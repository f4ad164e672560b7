namespace Panther.WPF.Views.Resolutions
{
    /// <summary>
    /// Interaction logic for CVTReducedBlankingTimingView.xaml
    /// </summary>
    public partial class CVTReducedBlankingTimingView : BaseView
    {
        public CVTReducedBlankingTimingView()
        {
            InitializeComponent();
        }
    }
}
