namespace Panther.WPF.Views.Audio
{
    /// <summary>
    /// Interaction logic for FromSourceAudioInputView.xaml
    /// </summary>
    public partial class FromSourceAudioInputView : BaseView
    {
        public FromSourceAudioInputView()
        {
            InitializeComponent();
        }
    }
}
