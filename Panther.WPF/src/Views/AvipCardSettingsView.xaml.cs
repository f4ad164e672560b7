namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for AvipCardSettingsView.xaml
    /// </summary>
    public partial class AvipCardSettingsView : BasePageView
    {
        public AvipCardSettingsView()
        {
            InitializeComponent();
        }
    }
}
