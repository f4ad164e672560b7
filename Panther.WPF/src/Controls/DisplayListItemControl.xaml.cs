using System.Windows.Controls;

namespace Panther.WPF.Controls
{
    /// <summary>
    /// Interaction logic for DisplayListItemControl.xaml
    /// </summary>
    public partial class DisplayListItemControl : UserControl
    {
        /// <summary>
        /// The behaviour lives in the XAML; the code-behind only loads the markup.
        /// </summary>
        public DisplayListItemControl()
        {
            InitializeComponent();
        }
    }
}
