namespace Panther.WPF.Views.Resolutions
{
    /// <summary>
    /// Interaction logic for CVTStandardTimingView.xaml
    /// </summary>
    public partial class CVTStandardTimingView : BaseView
    {
        public CVTStandardTimingView()
        {
            InitializeComponent();
        }
    }
}
