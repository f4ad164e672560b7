/*
 * Reads and writes the second-generation front-panel settings, which are made up of Backlight and
 * Display. A pull replaces the front-panel model and then fills each part from its own read. A
 * push writes both parts back, and Save asks the device to store the front-panel state.
 */
using System;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MvvmCross.ViewModels;
using Panther.Core.Extensions;
using Panther.Core.Helpers;
using Panther.Core.Messaging;
using Panther.Core.Messaging.Errors;
using Panther.Core.Messaging.Messages;
using Panther.Core.Model;
using Panther.Core.Model.FrontPanels;
using Panther.Core.Providers;


namespace Panther.Core.Devices.Controllers
{
    public class VWP2FrontPanelController : PushPullController, IVWP2FrontPanelController
    {
        #region IPullable Implementation

        /// <summary>
        /// Pull and push both use order 1100.
        /// </summary>
        public override int PullOrder => 1100;

        protected override async Task OnPullAsync()
        {
            // A new model must exist before the reads below, because they build their commands
            // from its parts' FullName. Each pull discards any earlier front-panel model.
            Device.Configuration.VWP2FrontPanel = ModelBuilder.Create<VWP2FrontPanel>(new { Device.Configuration });

            await GetBacklightAsync();
            await GetDisplayAsync();
        }
        #endregion

        #region IPushable Implementation

        public override int PushOrder => 1100;

        protected override Task OnPushAsync()
        {
            // A push always uses the default autoAccept of false.
            return PutAsync();
        }

        #endregion

      
        /// <summary>
        /// Backlight is written before Display; autoAccept is passed to both writes.
        /// </summary>
        public async Task PutAsync(bool autoAccept = false)
        {
            await Device.PutObject(Device.Configuration.VWP2FrontPanel.Backlight, autoAccept);
            await Device.PutObject(Device.Configuration.VWP2FrontPanel.Display, autoAccept);
        }

        async Task GetBacklightAsync()
        {
            // Reads the node named by Backlight.FullName and deserialises it into the existing
            // Backlight object.
            var response = await MessageProcessor.SendAsync(new ReadMessage { CommandText = $"{Device.Configuration.VWP2FrontPanel.Backlight.FullName}" });

            var element = Device.MakeXElement("Backlight", response);

            Device.Configuration.VWP2FrontPanel.Backlight.Deserialise(element, Device, Device.Configuration);
        }

        async Task GetDisplayAsync()
        {
            // Same pattern for Display, wrapped in a "Display" element.
            var response = await MessageProcessor.SendAsync(new ReadMessage { CommandText = $"{Device.Configuration.VWP2FrontPanel.Display.FullName}" });

            var element = Device.MakeXElement("Display", response);

            Device.Configuration.VWP2FrontPanel.Display.Deserialise(element, Device, Device.Configuration);
        }

        public async Task Save()
        {
            // A separate command from PutAsync: writing the settings does not send this save.
            await MessageProcessor.SendAsync(new CommandMessage { CommandText = "System.SaveFrontPanel()" });
        }
    }
}
