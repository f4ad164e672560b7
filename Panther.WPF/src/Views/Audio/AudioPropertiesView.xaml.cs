namespace Panther.WPF.Views.Audio
{
    /// <summary>
    /// Interaction logic for AudioPropertiesView.xaml
    /// </summary>
    public partial class AudioPropertiesView : BaseView
    {
        public AudioPropertiesView()
        {
            InitializeComponent();
        }
    }
}
