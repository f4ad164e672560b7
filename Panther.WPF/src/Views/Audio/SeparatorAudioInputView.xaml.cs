namespace Panther.WPF.Views.Audio
{
    /// <summary>
    /// Interaction logic for SeparatorAudioInputView.xaml
    /// </summary>
    public partial class SeparatorAudioInputView : BaseView
    {
        public SeparatorAudioInputView()
        {
            InitializeComponent();
        }
    }
}
