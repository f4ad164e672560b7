/*
 * Carries an item and an expand flag, which defaults to true, through the MvvmCross messenger,
 * with the sender passed on to MvxMessage.
 */
using System;
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.ViewModels.Dashboard
{
    public class ShowSettingsMessage : MvxMessage
	{
        public ShowSettingsMessage(Object sender, Object item, bool shouldExpand = true) : base(sender)
        {
			this.Item = item;
            this.ShouldExpand = shouldExpand;
        }

		public Object Item { get; set; }

		public bool ShouldExpand { get; set; }
	}
}
