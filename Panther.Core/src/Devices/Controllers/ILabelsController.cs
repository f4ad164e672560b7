/*
 * Label controller that, beyond the push and pull contracts, can put all labels, or put, apply or
 * reset a single Label. The results come back as a bool or as the raw API message.
 */
using Panther.Core.Messaging.Messages;
using Panther.Core.Model;
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface to class that controls product labels.
    /// </summary>
    public interface ILabelsController : IController, IPushable, IPullable, IPushableConfiguration
    {
        Task PutAsync(bool autoAccept = false);

        Task<bool> PutAsync(Label label, bool autoAccept = false, bool forceApply = false);
        Task<IMessage> ApplyLabelAsync(Label label);

        Task<bool> ResetLabelAsync(Label label);
    }
}
