using System.Windows.Controls;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for StoryboardThumbnail.xaml
    /// </summary>
    public partial class StoryboardThumbnail : UserControl
    {
        /// <summary>
        /// Declared in Panther.WPF.Views, not a Preset namespace, matching its x:Class.
        /// </summary>
        public StoryboardThumbnail()
        {
            this.InitializeComponent();
        }
    }
}
