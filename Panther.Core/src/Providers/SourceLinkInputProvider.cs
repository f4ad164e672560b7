using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.Commands;
using MvvmCross.Exceptions;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Devices.Metadata.Access;
using Panther.Core.Extensions;
using Panther.Core.Helpers;
using Panther.Core.Model;
using Panther.Core.MVVM;
using Panther.Core.Services;

namespace Panther.Core.Providers
{
    /// <summary>
    /// Keeps source-linked inputs in step with their master (input number 1) and reapplies window
    /// source-link rules when sync, resolution, window input or the loaded configuration changes.
    /// </summary>
    public class SourceLinkInputProvider : ObservableObject, ISourceLinkInputProvider
    {
        /// <summary>
        /// Per-input identity, placement, status and HDCP properties that must stay distinct on
        /// each linked input.
        /// </summary>
        private static readonly HashSet<string> _exclusionList = new HashSet<string> { "IsSourceLinking", "TileX", "TileY", "Card", "FullName", "Alias", "Number", "HDMI", "Status", "HDCPRequired", "HDCPStatus", "MeasuredResolution", "AudioEnable" };

        private MvxSubscriptionToken _propertyChangedMessageToken;
        private MvxSubscriptionToken _configurationLoadCompletedMessageToken;

        [MvxInject]
        public IMvxMessenger Messenger { get; set; }

        [MvxInject]
        public IInteractionService InteractionService { get; set; }

        [MvxInject]
        public IDeviceManagerService DeviceManagerService { get; }

        public SourceLinkInputProvider(IMvxMessenger messenger, IInteractionService interactionService, IDeviceManagerService deviceManagerService)
        {
            Messenger = messenger;
            InteractionService = interactionService;
            DeviceManagerService = deviceManagerService;

            Initialise();
        }

        public void Initialise()
        {
            _propertyChangedMessageToken = Messenger?.Subscribe<PropertyChangedMessage>(OnPropertyChanged);
            _configurationLoadCompletedMessageToken = Messenger?.Subscribe<ConfigurationLoadCompletedMessage>(OnConfigurationLoadCompleted);
        }

        private void OnPropertyChanged(PropertyChangedMessage obj)
        {
            // If the update comes from a Diag Source Link message....
            if (obj.PropertyName == "SyncStatus" && obj.Sender is SourceLinkDebug debug)
            {
                // Check for a sync state change and notify so the UI can be updated
                (debug.VideoInputConnector.Card as InputCard).SourceLinkedChanged();

                ApplySourceLinkRulesForWindows(debug.VideoInputConnector.Configuration);
            }
            else if (obj.PropertyName == "MeasuredResolution" && obj.Sender is VideoInputConnector inputResChanged)
            {
                // When we have detected a change in the source input's measured resolution we need to
                // update the window rules, as the Auto scale could change and therefore the window size
                (inputResChanged.Card as InputCard).SourceLinkedChanged();

                ApplySourceLinkRulesForWindows(inputResChanged.Configuration);
            }
            else if (obj.PropertyName == "Input" && obj.Sender is Window win)
            {
                // When input changes on the window we need to make a copy of the source linking operation
                // across the windows attached to the same canvas.
                win.ApplySourceLinkRules();
            }

            // The window branches above do not return early; only input connector changes go on to
            // the copy step.
            if (obj.Sender is not VideoInputConnector input)
                return;

            if (!input.IsSourceLinking)
                return;

            // Only send the change to the source linked inputs for the master input.  All the linked inputs
            // will have the settings from the master applied as they are linked.
            if (input.Number != 1)
                return;

            // Turning linking on or changing the tile layout copies the master's full serialised
            // state, since the set of linked inputs may have changed. Any other change copies only
            // that property.
            if (obj.PropertyName is "IsSourceLinking" or "TileX" or "TileY")
                CopyOverValuesToSourceLinkedInputs(input);
            else
                CopyOverValueToSourceLinkInputs(input, obj.PropertyName, obj.NewValue);
        }

        private void OnConfigurationLoadCompleted(ConfigurationLoadCompletedMessage message)
        {
            ApplySourceLinkRulesForWindows(message.Configuration);
        }

        private void ApplySourceLinkRulesForWindows(DeviceConfiguration configuration)
        {
            configuration?.Windows?.Where(w => w.Canvas is not NoCanvas).ForEach(w => w.ApplySourceLinkRules());
        }

        private void CopyOverValuesToSourceLinkedInputs(VideoInputConnector input)
        {
            // Every property serialised to the device is copied in serialisation order, so
            // properties that depend on earlier ones are set after them.
            var excludedProperties = DeviceManagerService.DeviceContext.Device.MetaDataManager[input].Properties.Values
                    .Where(pmd => pmd.Access.OfType<DeviceProperty>()
                        .Where(p => p.Direction == SerializeDirection.Serialise).Any())
                    .OrderBy(p => p.SerializationOrder);

            var mode = input.Configuration.Operation;

            foreach (var pi in excludedProperties)
            {
                // The value is read for the configuration's current operation mode, not just the
                // stored value.
                var value = input.GetValue(pi.PropertyInfo.Name, mode);
                CopyOverValueToSourceLinkInput(input, pi.PropertyInfo, value);
            }
        }

        private void CopyOverValueToSourceLinkInputs(VideoInputConnector input, string propertyName, object value)
        {
            CopyOverValueToSourceLinkInput(input, Reflected.PropertyInfo(input, propertyName), value);
        }

        private void CopyOverValueToSourceLinkInput(VideoInputConnector input, PropertyInfo pi, object value)
        {
            // Properties that we don't want to set on the source linked inputs.
            if (ShouldIgnorePropertyFilter(pi))
                return;
            
            // Loop through the linked inputs and not the master input that triggered the copy.
            // Set the same property, on the same object (not valid for source or alias) on the linked inputs.
            foreach (var linkedVideoInput in input.Card.GetConnectors().Where(i =>
                         i.Number > 1 && i.Number <= input.NumberOfLinkedSources))
            {
                // Read-only properties are skipped silently rather than throwing.
                if (pi.CanWrite)
                    pi.SetValue(linkedVideoInput, value);
            }
        }

        private bool ShouldIgnorePropertyFilter(PropertyInfo pi)
        {
            // If we are connected and in diag mode don't source link the set resolution command
            if (DeviceManagerService.DeviceContext.State.IsConnected && pi.Name == "SetResolution")
                return true;

            // List of predefined properties that should never be copied.
            if (_exclusionList.Contains(pi.Name))
                return true;
            
            return false;
        }

        public void CleanUp()
        {
            Messenger?.UnsubscribeGuarded(ref _propertyChangedMessageToken);
            Messenger?.UnsubscribeGuarded(ref _configurationLoadCompletedMessageToken);
        }
    }
}
