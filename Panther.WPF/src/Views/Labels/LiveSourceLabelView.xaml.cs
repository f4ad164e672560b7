namespace Panther.WPF.Views.Labels
{
    /// <summary>
    /// Interaction logic for LiveSourceLabelView.xaml
    /// </summary>
    public partial class LiveSourceLabelView : BaseView
    {
        public LiveSourceLabelView()
        {
            InitializeComponent();
        }
    }
}
