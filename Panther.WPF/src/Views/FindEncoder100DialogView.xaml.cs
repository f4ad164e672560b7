/*
 * Moves keyboard focus to the Encoder100IPAddress field the first time the dialog loads, so an
 * address can be typed straight away.
 */
using System.Windows;
using MvvmCross.Platforms.Wpf.Views;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for FindEncoder100DialogView.xaml
    /// </summary>
    public partial class FindEncoder100DialogView: BasePageView
    {
        public FindEncoder100DialogView()
        {
            InitializeComponent();
            this.Loaded += View_Loaded;
        }

        private void View_Loaded( object sender, RoutedEventArgs e )
        {
            // Removed on its first run, so later loads of this view leave focus alone.
            this.Loaded -= View_Loaded;
            Encoder100IPAddress.Focus();
        }
    }
}
