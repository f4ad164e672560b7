/*
 * Defines messenger messages raised when an AVIP module's settings change but are not yet saved.
 * Each message carries the affected card plus a title and body for a save prompt. The abstract
 * base stores the card, and each concrete message fills MessageTitle and Message in its
 * constructor, putting the card's full name in the title.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;
using Panther.Core.Resources;

namespace Panther.Core.ViewModels.Settings.CardConfiguration
{
    /// <summary>
    /// The body text for unsaved network settings is fixed and builds in no resource strings.
    /// </summary>
    public class AVIPNetworkSettingsChangedMessage : AVIPCardSettingsChangedMessage
    {
        public AVIPNetworkSettingsChangedMessage(object sender, Media4KInputCard card) : base(sender, card)
        {
            MessageTitle = "Save Network Settings" + " [" + card.FullName + "]";
            Message = "You changed your network settings, but your changes aren't saved yet.\n\nIf you shut down the application, you will lose your changes.\nWhen you save, any other changes you’ve made are also saved to your device. This includes changes to your canvas.\n\nDo you want to save your changes now, or finish your other work and save later?";
        }
    }

    public class AVIPOperatingModeChangedMessage : AVIPCardSettingsChangedMessage
    {
        public AVIPOperatingModeChangedMessage(object sender, Media4KInputCard card) : base(sender, card)
        {
            MessageTitle = "Save Operating Mode" + " [" + card.FullName + "]";
            // Unlike the network message, this body inserts LocalStrings.Avip_Alias, so the
            // module's display name comes from resources.
            Message = "You changed your " + LocalStrings.Avip_Alias + " input module operating mode, but your changes aren't saved yet.\n\nIf you shut down the application, you will lose your changes.\nWhen you save, any other changes you’ve made are also saved to your device. This includes changes to your canvas.\n\nDo you want to save your changes now, or finish your other work and save later?";
        }
    }

    public abstract class AVIPCardSettingsChangedMessage : MvxMessage
    {
        public AVIPCardSettingsChangedMessage(object sender, Media4KInputCard card) : base(sender)
        {
            Card = card;
        }

        /// <summary>
        /// Card can be set publicly after construction, but MessageTitle and Message can be set
        /// only by subclasses.
        /// </summary>
        public Media4KInputCard Card { get; set; }
        public string MessageTitle { get; protected set; }
        public string Message { get; protected set; }
    }
}
