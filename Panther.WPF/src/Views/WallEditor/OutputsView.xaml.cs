namespace Panther.WPF.Views.WallEditor
{
    /// <summary>
    /// Interaction logic for OutputsView.xaml
    /// </summary>
    public partial class OutputsView : BaseView
    {
        public OutputsView()
        {
            InitializeComponent();
        }
    }
}
