namespace Panther.WPF.Views.WallEditor
{
    /// <summary>
    /// Interaction logic for CanvasWatchView.xaml
    /// </summary>
    public partial class CanvasWatchView : BaseView
    {
        public CanvasWatchView()
        {
            InitializeComponent();
        }
    }
}
