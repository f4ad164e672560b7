/*
 * Models the entries of a canvas's audio-source list. Each entry carries a canvas, a group and a
 * mode. Selected reports whether the canvas's current audio settings match the entry, and Apply
 * publishes a messenger request asking for the canvas to switch to it. Source entries match on
 * mode and input connector, and window entries match on mode and window number. The none entry
 * matches either a source with no connector or window 0. Separator and blank-window entries are
 * placeholders: they are not selectable, never match and do nothing when applied.
 */
using Panther.Core.Configurations;
using Panther.Core.Model;
using Panther.Core.ViewModels;
using MvvmCross.Plugin.Messenger;

using Panther.Core.MVVM;
using MvvmCross.Commands;
using Panther.Core.Services;

namespace Panther.Core.ViewModels.Audio
{
    public abstract class AudioInputViewModel: BaseViewModel
    {
        public string Group { get; set; }
        public CanvasAudioMode CavnasAudioMode { get; set; }
        public Canvas Canvas { get; set; }
        /// <summary>
        /// Separator and blank-window entries set this to false in their constructors.
        /// </summary>
        public bool IsSelectable { get; set; } = true;

        public abstract void Apply();
        public abstract bool Selected();
    }

    public class SeparatorAudioInputViewModel : AudioInputViewModel
    {
        public string GroupName { get; set; }
        public SeparatorAudioInputViewModel()
        {
            IsSelectable = false;
        }

        public override bool Selected()
        {
            return false;
        }

        public override void Apply() { }
    }

    public class NoneAudioInputViewModel : FromSourceAudioInputViewModel
    {
        public NoneAudioInputViewModel()
        {
            // Apply is inherited, so choosing this entry publishes a listen-to-source request
            // carrying NoInputConnector.
            Channel = InputConnector.NoInputConnector;
        }

        public override bool Selected()
        {
            // Window number 0 counts as no window, so this entry also reads as chosen while the
            // canvas follows window 0.
            return (Canvas.AudioMode == CanvasAudioMode.FromSource && Canvas.AudioSource == InputConnector.NoInputConnector) ||
                    (Canvas.AudioMode == CanvasAudioMode.FollowWindow && Canvas.AudioFollowWindow ==0);
        }
    }

    public class FromSourceAudioInputViewModel : AudioInputViewModel
    {
        public InputConnector Channel { get; set; }

        public FromSourceAudioInputViewModel()
        {
            this.CavnasAudioMode = CanvasAudioMode.FromSource;
        }

        public override void Apply()
        {
            // The request carries the entry itself as well as the canvas and the connector.
            Messenger.Publish(new RequestSelectListenToSourceMessage(this,Canvas, Channel));
        }

        public override bool Selected()
        {
            return Canvas.AudioMode == CavnasAudioMode && Canvas.AudioSource == Channel;
        }
    }

    public class FollowWindowAudioInputViewModel : AudioInputViewModel
    {
        public Window Window { get; set; }
        public FollowWindowAudioInputViewModel()
        {
            this.CavnasAudioMode = CanvasAudioMode.FollowWindow;
        }

        public override void Apply()
        {
            Messenger.Publish(new RequestSelectWindowToFollowMessage(this,Canvas, Window));
        }

        public override bool Selected()
        {
            // Reads Window.Number, so Window must be set before this is called.
            return Canvas.AudioMode == CavnasAudioMode && Canvas.AudioFollowWindow == Window.Number;
        }
    }

    public class BlankFollowWindowAudioInputViewModel : FollowWindowAudioInputViewModel
    {
        public BlankFollowWindowAudioInputViewModel()
        {
            IsSelectable = false;
        }

        public override bool Selected()
        {
            return false;
        }

        public override void Apply() { }
    }
}
