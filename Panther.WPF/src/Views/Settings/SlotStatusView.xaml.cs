namespace Panther.WPF.Views.Settings
{
    /// <summary>
    /// Interaction logic for SlotStatusView.xaml
    /// </summary>
    public partial class SlotStatusView : BaseView
    {
        public SlotStatusView()
        {
            InitializeComponent();
        }
    }
}
