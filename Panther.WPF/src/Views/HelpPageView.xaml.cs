/*
 * Code-behind marked for the Middle region that builds its XAML content and opens any hyperlink
 * the markup routes to its navigate handler.
 */
namespace Panther.WPF.Views
{            
    /// <summary>
    /// Interaction logic for HelpPageView.xaml
    /// </summary>
    [Region("Middle")]
    public partial class HelpPageView : BasePageView
    {
        #region Construction

        public HelpPageView()
        {
            InitializeComponent();
        }

        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            // UseShellExecute lets the operating system open the URI with its default handler;
            // without it, modern .NET tries to run the URI as an executable.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.ToString()) { UseShellExecute = true });
        }

        #endregion
    }
}
