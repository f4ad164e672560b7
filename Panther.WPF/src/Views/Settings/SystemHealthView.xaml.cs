namespace Panther.WPF.Views.Settings
{
    /// <summary>
    /// Interaction logic for SystemHealthView.xaml
    /// </summary>
    public partial class SystemHealthView : BaseView
    {
        public SystemHealthView()
        {
            InitializeComponent();
        }
    }
}
