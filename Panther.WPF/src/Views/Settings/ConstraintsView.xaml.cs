namespace Panther.WPF.Views.Settings
{
    /// <summary>
    /// Interaction logic for ConstraintsView.xaml
    /// </summary>
    public partial class ConstraintsView : BaseView
    {
        public ConstraintsView()
        {
            InitializeComponent();
        }
    }
}
