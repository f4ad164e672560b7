namespace Panther.WPF.Views.Settings
{
    /// <summary>
    /// Interaction logic for EdidManagementView.xaml
    /// </summary>
    public partial class EdidManagementView : BaseView
    {
        public EdidManagementView()
        {
            InitializeComponent();
        }
    }
}
