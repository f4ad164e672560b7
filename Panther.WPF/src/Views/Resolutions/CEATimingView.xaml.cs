namespace Panther.WPF.Views.Resolutions
{
    /// <summary>
    /// Interaction logic for CEATimingView.xaml
    /// </summary>
    public partial class CEATimingView : BaseView
    {
        public CEATimingView()
        {
            InitializeComponent();
        }
    }
}
