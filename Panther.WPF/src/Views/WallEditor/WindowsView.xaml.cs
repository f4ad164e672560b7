namespace Panther.WPF.Views.WallEditor
{
    /// <summary>
    /// Interaction logic for WindowsView.xaml
    /// </summary>
    public partial class WindowsView : BaseView
    {
        public WindowsView()
        {
            InitializeComponent();
        }
    }
}
