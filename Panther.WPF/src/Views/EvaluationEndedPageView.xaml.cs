/*
 * Code-behind marked for the Middle region; its constructor only calls InitializeComponent to
 * build the view's XAML-defined content.
 */
using System.Windows;


namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for EvaluationEndedPageView.xaml
    /// </summary>    
    [Region("Middle")]
    public partial class EvaluationEndedPageView : BasePageView
    {
        #region Construction

        public EvaluationEndedPageView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
