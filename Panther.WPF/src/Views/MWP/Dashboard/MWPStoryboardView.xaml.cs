/*
 * Code-behind for a dashboard storyboard view whose constructor only builds the XAML-defined
 * content.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;

namespace Panther.WPF.Views.MWP.Dashboard
{
    public partial class MWPStoryboardView : BaseView
    {
        public MWPStoryboardView()
        {
            InitializeComponent();
        }
    }
}
