namespace Panther.WPF.Views.WallEditor
{
    /// <summary>
    /// Interaction logic for EdgeBlendPropertiesView.xaml
    /// </summary>
    public partial class EdgeBlendPropertiesView : BaseView
    {
        public EdgeBlendPropertiesView()
        {
            InitializeComponent();
        }
    }
}
