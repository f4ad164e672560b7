namespace Panther.WPF.Views.WallEditor
{
    /// <summary>
    /// Interaction logic for SourceLinkView.xaml
    /// </summary>
    public partial class SourceLinkView : BaseView
    {
        public SourceLinkView()
        {
            InitializeComponent();
        }
    }
}
