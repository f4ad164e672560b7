namespace Panther.WPF.Views.Settings
{
    /// <summary>
    /// Interaction logic for ResolutionEditorSettingsView.xaml
    /// </summary>
    public partial class ResolutionEditorSettingsView : BaseView
    {
        public ResolutionEditorSettingsView()
        {
            InitializeComponent();
        }
    }
}
