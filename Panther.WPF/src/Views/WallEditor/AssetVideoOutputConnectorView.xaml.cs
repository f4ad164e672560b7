namespace Panther.WPF.Views.WallEditor
{
    /// <summary>
    /// Interaction logic for AssetVideoOutputConnectorView.xaml
    /// </summary>
    public partial class AssetVideoOutputConnectorView : BaseView
    {
        public AssetVideoOutputConnectorView()
        {
            InitializeComponent();
        }
    }
}
