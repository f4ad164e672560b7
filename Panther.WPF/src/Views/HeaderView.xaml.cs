namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for HeaderView.xaml
    /// </summary>
    [Region("Top")]
    public partial class HeaderView :BasePageView
    {
        #region Construction

        public HeaderView()
        {
            // Shown in the Top region per its attribute; its content comes from XAML.
            InitializeComponent();
        }

        #endregion
    }
}
