namespace Panther.WPF.Views.Audio
{
    /// <summary>
    /// Interaction logic for FollowWindowAudioInputView.xaml
    /// </summary>
    public partial class FollowWindowAudioInputView : BaseView
    {
        public FollowWindowAudioInputView()
        {
            InitializeComponent();
        }
    }
}
