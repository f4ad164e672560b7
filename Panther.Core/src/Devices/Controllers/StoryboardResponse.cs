using Panther.Core.Messaging.Messages;
using Panther.Core.Model;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// A storyboard read in a pull and the reply to its keyframe read, parsed once all storyboards are in.
    /// </summary>
    public record StoryboardResponse(Storyboard Item, IMessage Keyframes);
}
