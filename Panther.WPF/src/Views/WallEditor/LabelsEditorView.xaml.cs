namespace Panther.WPF.Views.WallEditor
{
    /// <summary>
    /// Interaction logic for LabelsEditorView.xaml
    /// </summary>
    public partial class LabelsEditorView : BaseView
    {
        public LabelsEditorView()
        {
            InitializeComponent();
        }
    }
}
