/*
 * Window whose IsFixed is always true, overriding Input only to attach DoNotResetProperty while
 * delegating both accessors to the base.
 */
using Panther.Core.Devices;

namespace Panther.Core.Model
{
    public class FixedWindow : Window
    {
        [DoNotResetProperty]
        public override IWindowSource Input
        {
            get { return base.Input; }
            set { base.Input = value; }
        }

        public override bool IsFixed { get { return true; } }
    }
}
