namespace Panther.WPF.Views.WallEditor
{
    /// <summary>
    /// Interaction logic for CanvasGridView.xaml
    /// </summary>
    public partial class CanvasGridView : BaseView
    {
        public CanvasGridView()
        {
            InitializeComponent();
        }
    }
}
