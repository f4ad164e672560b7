namespace Panther.WPF.Views.Settings
{
    /// <summary>
    /// Interaction logic for SystemInformationView.xaml
    /// </summary>
    public partial class SystemInformationView : BaseView
    {
        public SystemInformationView()
        {
            InitializeComponent();
        }
    }
}
