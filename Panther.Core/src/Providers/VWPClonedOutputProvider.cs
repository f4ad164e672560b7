/*
 * Keeps the other connectors of an output card in step with port 1 while output cloning is on. The
 * constructor subscribes to three messenger messages: clone-setting changes, property changes and
 * resolution change requests. A clone change asks the user to confirm, then sets both ports' clone
 * flags, copies port 1's serialisable values, removes port 2 from its layout and accepts the
 * changes, all inside a batch update with immediate mode suspended. Live property changes on a
 * cloned port 1 are forwarded to the other connectors. A port 1 resolution that port 2 cannot use
 * prompts the user to clone or blank port 2 before the request's own action runs. Cleanup ends the
 * subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Devices.Scoping;
using Panther.Core.Model;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.MVVM;
using Panther.Core.Devices.Metadata.Access;

namespace Panther.Core.Providers
{
    public class VWPClonedOutputProvider : ObservableObject, IClonedOutputProvider
    {
        private MvxSubscriptionToken _OutputCloneOutputChangingMessageToken;
        private MvxSubscriptionToken _propertyChangedMessageToken;
        private MvxSubscriptionToken _requestOutputResolutionChangeMessageToken;
        /// <summary>
        /// Property names that are never forwarded or copied from port 1. They are per-port
        /// identity, placement or link state.
        /// </summary>
        private static readonly HashSet<string> _exclusionList = new HashSet<string> { "Layout", "FullName", "Alias", "Number", "HDMI", "HDCPActive", "HDCPStatus", "Status", "Equipment", };
        [MvxInject]
        public IMvxMessenger Messenger { get; set; }
        [MvxInject]
        public IInteractionService InteractionService { get; set; }

        [MvxInject]
        public IDeviceManagerService DeviceManagerService { get;  }

        /// <summary>
        /// Subscribing happens here, so messages can arrive as soon as construction ends. Calling
        /// Initialise again without Cleanup would replace the stored tokens.
        /// </summary>
        public VWPClonedOutputProvider(IMvxMessenger messenger, IInteractionService interactionService, IDeviceManagerService deviceManagerService)
        {
            Messenger = messenger;
            InteractionService = interactionService;
            DeviceManagerService = deviceManagerService;
            Initialise();
        }



        /// <summary>
        /// Tokens are kept so that Cleanup can unsubscribe each handler.
        /// </summary>
        public void Initialise()
        {
            _OutputCloneOutputChangingMessageToken = Messenger?.Subscribe<OutputCloneOutputChangingMessage>(OnOutputCloneOutputChangingMessage);
            _propertyChangedMessageToken = Messenger?.Subscribe<PropertyChangedMessage>(OnPropertyChangedMessage);
            _requestOutputResolutionChangeMessageToken = Messenger.Subscribe<RequestOutputResolutionChangeAsyncMessage>(OnRequestOutputResolutionChange);
        }

        /// <summary>
        /// The returned task is not awaited. The queue moves on only when the handler's finally
        /// block calls Release on the message.
        /// </summary>
        private void OnRequestOutputResolutionChange(RequestOutputResolutionChangeAsyncMessage obj)
        {
            HandleOutputResolutionChangeAsync(obj);
        }

        /// <summary>
        /// Also not awaited. The dialog and the changed message follow later.
        /// </summary>
        private void OnOutputCloneOutputChangingMessage(OutputCloneOutputChangingMessage obj)
        {
            HandleClonedOutputAsync(obj.Output, obj.NewValue);
        }
        /// <summary>
        /// Only changes raised by connector number 1 are forwarded. Nothing is forwarded while port
        /// 1's cloning is Off or the property name is in the exclusion list.
        /// </summary>
        private void OnPropertyChangedMessage(PropertyChangedMessage obj)
        {
            if (obj.Sender is VideoOutputConnector vop && vop.Number == 1)
            {

                if (vop.CloneOutput == CloneOutput.Off)
                    return;

                if (_exclusionList.Contains(obj.PropertyName))
                {
                    return;
                }

                // Every connector except number 1 receives the value as its OriginalValue with
                // autoPropagate set.
                foreach (var port2 in vop.Card.GetConnectors().Where(o => o.Number != 1))
                {
                    port2.SetValue(obj.NewValue, obj.PropertyName, Operation.OriginalValue, autoPropagate: true);
                }
            }
         
        }

        /// <summary>
        /// Builds the list from port 1's metadata, keeping only properties that have a
        /// DeviceProperty access with Serialise direction. The list is sorted by
        /// SerializationOrder, so values are applied in the order they are serialised. Each value
        /// is read from port 1 as BaseValue and written to every connector other than number 1 as
        /// OriginalValue.
        /// </summary>
        private void CopyOverValuesToClonedOutputs(VideoOutputConnector output)
        {
            var properties = DeviceManagerService.DeviceContext.Device.MetaDataManager[output].Properties.Values
                .Where(pmd => pmd.Access.OfType<DeviceProperty>().Where(p => p.Direction == SerializeDirection.Serialise).Any())
                .OrderBy(p => p.SerializationOrder);
            foreach (var port2 in output.Card.GetConnectors().Where(o => o.Number != 1))
            {
                // Sync the other properties from VO1 to VO2..
                foreach (var pmd in properties)
                {
                    var pName = pmd.PropertyInfo.Name;

                    // Excluded names keep their per-port values. Resolution is not in the list, so
                    // it is copied like any other property.
                    if ( pName != nameof(VideoOutputConnector.Resolution) && _exclusionList.Contains(pName))
                    {
                        continue;
                    }

                    port2.SetValue(output.GetValue(pName, Operation.BaseValue), pName, Operation.OriginalValue, autoPropagate: true);
                }
            }
        }

        /// <summary>
        /// Call this when the provider is removed, or the messenger keeps delivering to it.
        /// </summary>
        public void Cleanup()
        {
            // Unregister with the messenger as we are being removed.
            Messenger?.UnsubscribeGuarded(ref _OutputCloneOutputChangingMessageToken);
            Messenger?.UnsubscribeGuarded(ref _propertyChangedMessageToken);

            Messenger?.UnsubscribeGuarded(ref _requestOutputResolutionChangeMessageToken);

        }

        /// <summary>
        /// Intervenes only when port 1 of a card that supports cloning to a second output changes
        /// resolution. Port 2 must also not be cloned, must sit on a layout and must not support
        /// the new resolution. In every other case the method only releases the message.
        /// </summary>
        public async Task HandleOutputResolutionChangeAsync(RequestOutputResolutionChangeAsyncMessage obj)
        {
            try
            {
            var output1 = obj.Output;

            var card = output1.Card as OutputCard;

            if (output1.Number == 1 && card.SupportsCloningToSecondOutput)
            {

                var output2 = card.GetConnectors().FirstOrDefault(c => c.Number == 2) as VideoOutputConnector;

                // If output2 is not cloned, but the hardware doesn't support independent outputs, then lets ask
                // if the user wants to clone or switch off the other output..
                if (!output2.IsClonedTo && output2.Layout != Layout.NoLayout && !card.IsSupportedResolution(obj.NewValue, output2))
                {
                    // Set before the dialog is awaited.
                    obj.IsHandled = true;

                    // Ask question about chaning output 2
                    var response = await InteractionService.ShowContentDialogAsync("Unsupported resolution", $"This output module does not support independent use of port 2 ({output2.Alias}) when port 1 ({output1.Alias}) is set to {obj.NewValue.Name}.\n\n" +
                        $"Port 2 ({output2.Alias}) has been removed from the canvas.\n\n" +
                        $"For port 2, you can clone from port 1 or leave it blanked?\n\n" +
                        $"<Run Foreground=\"LightGreen\">TIP:</Run> If you need both ports, from the <Run BaselineAlignment=\"Bottom\" FontFamily=\"{{ DynamicResource SegoeMDL2Assets}}\" FontSize=\"16\">&#xE2B1;</Run> Editor select undo <Run BaselineAlignment=\"Bottom\" FontFamily=\"{{ DynamicResource SegoeMDL2Assets}}\" FontSize=\"16\">&#xE10E;</Run> and choose a lower resolution for port 1 ({output1.Alias}).",
                        MessageDialogOptions.DoubleAuxiliary,
                        new DialogSettings { FirstAuxiliaryButtonText = "Clone from port 1", SecondAuxiliaryButtonText = "Leave blanked" });

                    // Batching wraps both the port 2 changes and port 1's resolution action. The
                    // finally block ends the batch even if the action throws.
                    output1.Configuration.BeginBatchUpdates(isLegacy: false);
                    try
                    {
                    // user wants to clone?
                    if (response == MessageDialogButtons.FirstAuxiliary)
                    {
                        output1.CloneOutput = CloneOutput.On;
                    }

                    using (new SuspendImmediateMode(DeviceManagerService.DeviceContext.Device))
                    {
                        // This branches on port 1's clone state after the answer. If cloned, port
                        // 2 is cloned and filled with port 1's values. Otherwise port 2 takes the
                        // requested resolution itself.
                        if (output1.CloneOutput == CloneOutput.On)
                        {
                            output2.CloneOutput = CloneOutput.On;
                            CopyOverValuesToClonedOutputs(output1);
                        }
                        else
                        {
                            output2.Resolution = obj.NewValue;
                        }

                        // Port 2 is removed from its layout in both branches, which matches the
                        // dialog telling the user it was taken off the canvas.
                        output2.Layout.OutputList.Remove(output2);
                        // Make sure the clone and resolution are accepted for output 2 - otherwise they will be rejected..
                        output2.AcceptChanges();
                    }

                    // Call the callback that makes the actual resolution change for output 1
                    await obj.ActionAsync();
                    }
                    finally
                    {
                    // Pairs with BeginBatchUpdates above.
                    output1.Configuration.EndBatchUpdates();
                    }
                }
            }

            }
            finally
            {
            // Important - frees up the next item in the queue..
            obj.Release();
            }
        }

        /// <summary>
        /// Returns without publishing when port 1 sits on the NullCard or the card has no connector
        /// number 2.
        /// </summary>
        private async Task HandleClonedOutputAsync(VideoOutputConnector output1, CloneOutput newValue)
        {
            // We aren't going to do this if it's NullCard probably starting up..
            if (output1.Card == Card.NullCard)
            {
                return;
            }

            var port2 = output1.Card.GetConnectors().FirstOrDefault(c => c.Number == 2) as VideoOutputConnector;

            // Ok there is no port2 on this particular output card..
            if (port2 == null)
                return;

            // Captured before any change, so the published message carries the state that existed
            // before this request.
            var oldValue = output1.CloneOutput;

            if (newValue == CloneOutput.On)
            {
                // Do we need to warn that port two is not currently visible?
                var IsDevicePort2Onscreen = port2.IsEnabled && newValue == CloneOutput.On && port2.Layout != Layout.NoLayout;

                // Confirm with user they want to proceed, as port two will no longer work if this is on..
                var response = await InteractionService.ShowContentDialogAsync("Enable output cloning", $"If cloning is enabled, only port 1 ({output1.Alias}) of the output module can be used on the canvas.\n\n" +
                    $"Port 2 ({port2.Alias}) will not be available {(IsDevicePort2Onscreen ? "and will be removed from the canvas." : "on the canvas.") }\n\n" +
                    $"For port 2,  do you want to clone from port 1 ({output1.Alias})?",
                    MessageDialogOptions.AffirmativeAndNegative,
                    new DialogSettings { AffirmativeButtonText = "Yes, clone from port 1", NegativeButtonText = "No" });

                // Only an explicit Affirmative answer applies cloning. Any other result falls
                // through to the else branch.
                if (response == MessageDialogButtons.Affirmative)
                {
                    // Port 1's flag is set inside the batch, before port 2 is touched under
                    // suspended immediate mode.
                    output1.Configuration.BeginBatchUpdates(isLegacy: false);
                    output1.CloneOutput = CloneOutput.On;

                    using (new SuspendImmediateMode(DeviceManagerService.DeviceContext.Device))
                    {
                        port2.CloneOutput = CloneOutput.On;

                        // Now get hold of the port one properties and copy them over to port 2..
                        CopyOverValuesToClonedOutputs(output1);

                        // Port 2 is taken off its layout only if it has one, then its clone state
                        // and copied values are accepted.
                        if (port2.Layout != Layout.NoLayout)
                            port2.Layout.OutputList.Remove(port2);
                        port2.AcceptChanges();
                    }

                    output1.Configuration.EndBatchUpdates();
                }
                else
                {
                    // The published value becomes Off. For example, if On was requested and the
                    // user chose No, the message carries Off as the new value and the earlier
                    // state as the old value.
                    newValue = CloneOutput.Off;
                }
            }
            else
            {
                // Turning cloning off needs no confirmation.
                output1.Configuration.BeginBatchUpdates(isLegacy: false);
                output1.CloneOutput = CloneOutput.Off;
                using (new SuspendImmediateMode(DeviceManagerService.DeviceContext.Device))
                {
                    port2.CloneOutput = CloneOutput.Off;

                    // Port 2 is removed from port 1's layout output list, not from port 2's own
                    // layout.
                    output1.Layout.OutputList.Remove(port2);

                    // Port 2 loses the values copied from port 1. AcceptChanges below commits the
                    // defaults.
                    port2.RevertToDefaults();

                    // Otherwise it will be cloned back to the current value on the next re-boot
                    port2.AcceptChanges();
                }

                output1.Configuration.EndBatchUpdates();
            }

            // Published on every path that gets past the early returns, including a declined
            // dialog.
            Messenger.Publish(new OutputCloneOutputChangedMessage(output1, newValue, oldValue));
        }
    }
}
