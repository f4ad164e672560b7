/*
 * Code-behind marked for the Middle region whose constructor only builds the XAML-defined content,
 * adding no logic.
 */
using System.Windows;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for HomePageView.xaml
    /// </summary>    
    [Region("Middle")]
    public partial class HomePageView : BasePageView
    {
        #region Construction

        public HomePageView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
