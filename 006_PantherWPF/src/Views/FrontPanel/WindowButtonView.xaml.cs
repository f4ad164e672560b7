using Panther.Core.Helpers;
using Panther.Core.Infrastructure.EventArgs;
using Panther.Core.Models.Configuration;
using Panther.Core.ViewModels.FrontPanel;
using System.Windows;
using System.Windows.Controls;

namespace Panther.WPF.Views.FrontPanel
{
    /// <summary>
    /// Interaction logic for WindowButtonView.xaml
    /// </summary>
    public partial class WindowButtonView : BaseView
    {
        /// <summary>
        /// Derives from BaseView; the code-behind only loads the markup.
        /// </summary>
        public WindowButtonView()
        {
            InitializeComponent();
        }
    }
}
