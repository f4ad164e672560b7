namespace Panther.WPF.Views.WallEditor
{
    /// <summary>
    /// Interaction logic for StoryboardEditorView.xaml
    /// </summary>
    public partial class StoryboardEditorView : BaseView
    {
        public StoryboardEditorView()
        {
            InitializeComponent();
        }
    }
}
