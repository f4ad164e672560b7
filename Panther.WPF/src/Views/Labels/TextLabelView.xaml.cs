namespace Panther.WPF.Views.Labels
{
    /// <summary>
    /// Interaction logic for TextLabelView.xaml
    /// </summary>
    public partial class TextLabelView : BaseView
    {
        public TextLabelView()
        {
            InitializeComponent();
        }
    }
}
