namespace Panther.WPF.Controls.Settings.CardConfiguration {
    /// <summary>
    /// Interaction logic for VWP2S3CardLayoutControl.xaml
    /// </summary>
    public partial class VWP2S3CardLayoutControl {
        /// <summary>
        /// InitializeComponent loads the XAML markup; without it the control renders empty.
        /// </summary>
        public VWP2S3CardLayoutControl() {
            InitializeComponent();
        }
    }
}
