/*
 * Wraps one video output connector for the UI, with a command that publishes a request to place a
 * display on the canvas and one that opens equipment display selection for this output; Create
 * must run first so Output is set.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Equipment;

namespace Panther.Core.ViewModels
{
    public class VideoOutputConnectorViewModel
        :
        BaseViewModel
    {
        public void Create( VideoOutputConnector output )
        {
            Output = output;
        }

        public VideoOutputConnector Output { get; private set; }

        [WCCommand( nameof( AddDisplayToCanvas ) )]
        public void AddDisplayToCanvas( object location )
        {
            // Placement is left to subscribers of this message; with no Messenger nothing happens,
            // and a non-PortablePoint location travels as null.
            Messenger
                ?.Publish
                    (
                        new VideoOutputConnectorAddToCanvasMessage
                        (
                            this,
                            Output,
                            location as PortablePoint
                        )
                     );
        }

        [WCCommand( nameof( ChooseEquipment ) )]
        public async void ChooseEquipment()
        {
            using
            (
                var mpdvm
                    =
                    ObjectCreator
                        .CreateAndStart<EquipmentDisplaySelectionDialogViewModel>
                        (
                            Output
                        )
            )
            {
                // The dialog view model is disposed once the using block exits after this awaited
                // dialog finishes or throws.
                await
                    InteractionService
                        .ShowContentDialogAsync
                            (
                                mpdvm
                            );
            }
        }
    }
}
