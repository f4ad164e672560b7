/*
 * Event delegate taking a sender and ItemPropertyChangedEventArgs, returning nothing.
 */
namespace Panther.Core.Model
{
    public delegate void ItemPropertyChangedEventHandler(object sender, ItemPropertyChangedEventArgs args);
}
