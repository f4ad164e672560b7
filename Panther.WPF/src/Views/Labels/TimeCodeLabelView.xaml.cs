namespace Panther.WPF.Views.Labels
{
    /// <summary>
    /// Interaction logic for TimeCodeLabelView.xaml
    /// </summary>
    public partial class TimeCodeLabelView : BaseView
    {
        public TimeCodeLabelView()
        {
            InitializeComponent();
        }
    }
}
