namespace Panther.WPF.Views.WallEditor
{
    /// <summary>
    /// Interaction logic for AssetVideoInputConnectorView.xaml
    /// </summary>
    public partial class AssetVideoInputConnectorView : BaseView
    {
        public AssetVideoInputConnectorView()
        {
            InitializeComponent();
        }
    }
}
