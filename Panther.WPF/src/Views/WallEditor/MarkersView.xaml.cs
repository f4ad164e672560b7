namespace Panther.WPF.Views.WallEditor
{
    /// <summary>
    /// Interaction logic for MarkersView.xaml
    /// </summary>
    public partial class MarkersView : BaseView
    {
        public MarkersView()
        {
            InitializeComponent();
        }
    }
}
