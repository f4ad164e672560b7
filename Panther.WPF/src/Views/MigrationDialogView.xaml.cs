using MvvmCross.Platforms.Wpf.Views;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for MigrationDialogView.xaml
    /// </summary>
    public partial class MigrationDialogView : BasePageView
    {
        public MigrationDialogView()
        {
            // This view adds no behaviour beyond what its XAML declares.
            InitializeComponent();
        }
    }
}
