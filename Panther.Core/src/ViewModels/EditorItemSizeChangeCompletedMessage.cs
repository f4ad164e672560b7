/*
 * Message that carries one placeable item through the MvvmCross messenger, together with its
 * sender.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;

namespace Panther.Core.ViewModels
{
    public class EditorItemSizeChangeCompletedMessage : MvxMessage
    {
        public EditorItemSizeChangeCompletedMessage(object sender, IPlaceableItem item) : base(sender)
        {
            Item = item;
        }

        /// <summary>
        /// This is set only by the constructor, which does no null check, so it may be null.
        /// </summary>
        public IPlaceableItem Item { get; private set; }
    }
}
