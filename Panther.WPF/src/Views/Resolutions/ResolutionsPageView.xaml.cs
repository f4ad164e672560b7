namespace Panther.WPF.Views.Resolutions
{
    /// <summary>
    /// Interaction logic for ResolutionsPageView.xaml
    /// </summary>
    public partial class ResolutionsPageView : BaseView
    {
        public ResolutionsPageView()
        {
            InitializeComponent();
        }
    }
}
