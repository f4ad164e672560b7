/*
 * Messenger message reporting a firmware update outcome; the update service publishes it with
 * CompleteSuccess and a null Error, or CompleteFailure and the caught exception.
 */
using MvvmCross.Plugin.Messenger;
using System;

namespace Panther.Core.Services
{
    public class FirmwareUpdateCompletedMesssage : MvxMessage
    {
        public FirmwareUpdateCompletedMesssage(object sender, FirmwareUpdateResult result, Exception error) : base(sender)
        {
            Result = result;
            Error = error;
        }

        public FirmwareUpdateResult Result { get; set; }
        public Exception Error { get; set; }
    }
}
