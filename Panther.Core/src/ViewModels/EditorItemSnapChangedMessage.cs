/*
 * Defines a flags enum of causes and a message that pairs a rectangle with those flags, so one
 * message can report several causes at once.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;
using System;

namespace Panther.Core.ViewModels
{
    /// <summary>
    /// The values are powers of two so they combine with bitwise OR; for example NewSelection |
    /// RulersChanged gives 1 + 8 = 9, and None (0) means no flag is set.
    /// </summary>
    [Flags]
    public enum EditorItemSnapChangedAction
    {
        None                   = 0,
        NewSelection           = 1,
        SelectionRectChanged   = 2,
        ActiveRectChanged      = 4,
        RulersChanged          = 8,
        Panning                = 16,
    }

    public class EditorItemSnapChangedMessage : MvxMessage
    {
        public EditorItemSnapChangedMessage(object sender, PortableRect rect, EditorItemSnapChangedAction action) : base(sender)
        {
            Rect = rect;
            Action = action;
        }

        public PortableRect Rect { get; private set; }
        /// <summary>
        /// Unlike Rect, this has a public setter, so it can be changed after the message is built.
        /// </summary>
        public EditorItemSnapChangedAction Action { get; set; }
    }
}
