namespace Panther.WPF.Views.Presets
{
    /// <summary>
    /// Interaction logic for VWPStoryboardsView.xaml
    /// </summary>
    public partial class VWPStoryboardsView : BaseView
    {
        public VWPStoryboardsView()
        {
            InitializeComponent();
        }
    }
}
