/*
 * Extends the standard property-changed event data with the object whose property changed, fixed
 * at construction.
 */
using Panther.Core.Devices;

namespace Panther.Core.Model
{
    public class ItemPropertyChangedEventArgs : System.ComponentModel.PropertyChangedEventArgs
    {
        private object _item;
        public ItemPropertyChangedEventArgs(object item, string propertyName) : base(propertyName)
        {
            _item = item;
        }

        public object Item { get { return _item; } }
    }

}
