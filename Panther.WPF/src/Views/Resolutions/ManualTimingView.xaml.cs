namespace Panther.WPF.Views.Resolutions
{
    /// <summary>
    /// Interaction logic for ManualTimingView.xaml
    /// </summary>
    public partial class ManualTimingView : BaseView
    {
        public ManualTimingView()
        {
            InitializeComponent();
        }
    }
}
