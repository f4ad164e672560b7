/*
 * Virtualizing stack panel that makes the protected BringIndexIntoView public, so callers can
 * scroll an item index into view.
 */
using System.Windows.Controls;

namespace Panther.WPF.Controls
{
    public class WCVirtualizingStackPanel : VirtualizingStackPanel
    {
        public void BringIntoView(int index)
        {
            this.BringIndexIntoView(index);
        }
    }
}
