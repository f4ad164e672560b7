namespace Panther.WPF.Views.Settings
{
    /// <summary>
    /// Interaction logic for CardConfigurationView.xaml
    /// </summary>
    public partial class CardConfigurationView : BaseView
    {
        public CardConfigurationView()
        {
            InitializeComponent();
        }
    }
}
