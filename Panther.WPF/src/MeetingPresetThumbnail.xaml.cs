/*
 * Code-behind that only loads this control's XAML-defined content.
 */
using System.Windows.Controls;

namespace Panther.WPF
{
    public partial class MeetingPresetThumbnail : UserControl
    {
        public MeetingPresetThumbnail()
        {
            InitializeComponent();

        }
    }
}
