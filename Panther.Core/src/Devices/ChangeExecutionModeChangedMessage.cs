/*
 * Carries the previous and the new ChangeExecutionMode through the MvvmCross messenger, so
 * subscribers to this message type learn of a mode switch along with the value it replaced.
 */
using System.Collections.Concurrent;

using MvvmCross;
using MvvmCross.Plugin.Messenger;

using Panther.Core.Devices.Scoping;
using Panther.Core.Helpers;
using Panther.Core.Model;
using Panther.Core.MVVM;
using Panther.Core.Services;
using Panther.Core.ViewModels;

namespace Panther.Core.Devices;

public class ChangeExecutionModeChangedMessage : MvxMessage
{
    public ChangeExecutionModeChangedMessage(object sender, ChangeExecutionMode oldMode, ChangeExecutionMode newMode) : base(sender)
    {
        OldMode = oldMode;
        NewMode = newMode;
    }

    public ChangeExecutionMode OldMode { get; }
    public ChangeExecutionMode NewMode { get; }
}
