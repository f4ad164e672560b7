namespace Panther.WPF.Views.WallEditor
{
    /// <summary>
    /// Interaction logic for WindowSourceCropEditorView.xaml
    /// </summary>
    public partial class WindowSourceCropEditorView : BaseView
    {
        public WindowSourceCropEditorView()
        {
            InitializeComponent();
        }
    }
}
