namespace Panther.WPF.Views.Resolutions
{
    /// <summary>
    /// Interaction logic for LEDTimingView.xaml
    /// </summary>
    public partial class LEDTimingView : BaseView
    {
        public LEDTimingView()
        {
            InitializeComponent();
        }
    }
}
