/*
 * Shared base for device controllers. The manager gives each controller its DeviceController
 * through Registered, and MessageProcessor and ModelBuilder are read through that reference. Both
 * therefore return null before registration and after Unregistered.
 */
using System;
using System.Linq;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.MVVM;
using Panther.Core.Messaging;
using Panther.Core.Messaging.Messages;

namespace Panther.Core.Devices.Controllers
{
    public abstract class ControllerBase : ObservableObject, IController
    {        
        /// <summary>
        /// Messenger is publicly writeable to make it
        /// easier to test items that will post events
        /// </summary>
        [MvxInject]
        public IMvxMessenger Messenger { get; set; }
        
        public DeviceController Device { get; set; }

        public MessageProcessor MessageProcessor => Device?.MessageProcessor;

        public IModelBuilder ModelBuilder => Device?.Configuration?.ModelBuilder;

        public void Registered(DeviceController device)
        {
            Device = device;
        }

        public void Unregistered()
        {
            Device = null;            
        }

        /// <summary>
        /// Errors are checked before the faulted response code. A message that has both reports its
        /// first error description, not the faulted text.
        /// </summary>
        protected static void ThrowOnErrorsOrFaulted(IMessage message)
        {
            if (message.HasErrors)
            {
                throw new Exception(message.Errors.First().Description);
            }
            if (message.ResponseCode == ResponseCode.Faulted)
            {
                throw new Exception("API failed to process the command: " + message.CommandTextToSend);
            }
        }
    }
}
