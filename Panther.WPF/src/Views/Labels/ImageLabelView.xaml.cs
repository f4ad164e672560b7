namespace Panther.WPF.Views.Labels
{
    /// <summary>
    /// Interaction logic for ImageLabelView.xaml
    /// </summary>
    public partial class ImageLabelView : BaseView
    {
        public ImageLabelView()
        {
            InitializeComponent();
        }
    }
}
