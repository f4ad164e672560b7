namespace Panther.WPF.Views.Settings
{
    /// <summary>
    /// Interaction logic for IPStreamConfigurationView.xaml
    /// </summary>
    public partial class IPStreamConfigurationView : BaseView
    {
        public IPStreamConfigurationView()
        {
            InitializeComponent();
        }
    }
}
