/*
 * Drives a diagnostics dialog for one input card whose only button is Close. Create must run
 * before Start: it stores the card and sets the title and button. Start then builds one started
 * connector view model per input connector and asks the device state to begin polling source-link
 * debug data for the card. Leaving the dialog stops the polling and empties the list, and pressing
 * Close reports usage before the base handling runs.
 */
using Panther.Core.Helpers;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Dialogs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.SourceLink
{
    public class SourceLinkDebugViewModel : MessageDialogViewModel
    {
        public List<SourceLinkConnectorDebugViewModel> LinkedConnectors { get; } = new List<SourceLinkConnectorDebugViewModel>();

        public InputCard Card { get; set; }

        public void Create(InputCard card)
        {
            Card = card;
            Title = $"Source-linking diagnostics [{Card.FullName}]";
            ButtonOptions = MessageDialogOptions.Negative;
        }

        public override void Start()
        {
            foreach (var item in Card.InputConnectors)
                LinkedConnectors.Add(ObjectCreator.CreateAndStart<SourceLinkConnectorDebugViewModel>(new { connector = item }));

            StartPollingSourceLinkDebug();
        }

        protected override void OnNavigatingFrom()
        {
            StopPollingSourceLinkDebug();
            LinkedConnectors.Clear();
            
            base.OnNavigatingFrom();
        }

        public void StartPollingSourceLinkDebug()
        {
            DeviceManagerService.DeviceContext.State.StartPollingSourceLinkDebugAsync(Card);
        }

        public void StopPollingSourceLinkDebug()
        {
            DeviceManagerService.DeviceContext.State.StopPollingSourceLinkDebugAsync();
        }

        public override string NegativeButtonText { get { return "Close"; } }

        protected override Task OnNegativeAsync()
        {
            // An empty string is reported when the card has no full name.
            UsageReporting.ReportUsage("SourceLinkDebugViewModel_Close", Card.FullName ?? "");

            return base.OnNegativeAsync();
        }
    }
}
