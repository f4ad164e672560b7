namespace Panther.WPF.Views.Resolutions
{
    /// <summary>
    /// Interaction logic for DMTTimingView.xaml
    /// </summary>
    public partial class DMTTimingView : BaseView
    {
        public DMTTimingView()
        {
            InitializeComponent();
        }
    }
}
