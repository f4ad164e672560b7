/*
 * WPF page view, based on BasePageView and tagged with the "Middle" region, whose only logic loads
 * its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using MvvmCross.Core;
using Panther.WPF.Helpers;
using Panther.WPF.Views;
using Shape = System.Windows.Shapes.Shape;
using Xceed.Wpf.Toolkit.PropertyGrid;

namespace Panther.WPF.Views
{
    [Region("Middle")]
    public partial class DebugPageView : BasePageView
    {
        public DebugPageView()
        {
            // Elements named in the XAML stay null until this call runs.
            InitializeComponent();
        }
    }
}
