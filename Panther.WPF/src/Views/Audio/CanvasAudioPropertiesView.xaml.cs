namespace Panther.WPF.Views.Audio
{
    /// <summary>
    /// Interaction logic for CanvasAudioPropertiesView.xaml
    /// </summary>
    public partial class CanvasAudioPropertiesView : BaseView
    {
        public CanvasAudioPropertiesView()
        {
            InitializeComponent();
        }
    }
}
