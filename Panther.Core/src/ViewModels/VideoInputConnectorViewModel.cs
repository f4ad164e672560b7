/*
 * Wraps one video input connector, paired with a canvas, for the UI: it reports whether a fixed or
 * flexible window can still be assigned, and offers commands that request such windows or open
 * equipment selection. The add commands don't change the model themselves; they publish a
 * VideoInputConnectorAddToCanvasMessage with this view model, the input, the drop point and the
 * scaler type, and subscribers do the placement. Both availability flags are recomputed on each
 * read.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Equipment;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels
{
    public class VideoInputConnectorViewModel
        :
        BaseViewModel
    {
        /// <summary>
        /// Must run before anything else, because until it does Input is null and reading any of
        /// the three bool properties throws.
        /// </summary>
        public void Create( VideoInputConnector input, Canvas canvas )
        {
            Input = input;
            Canvas = canvas;
        }

        public VideoInputConnector Input { get; private set; }

        public Canvas Canvas { get; private set; }

        public bool SupportsFixedWindowScalers
        {
            get
            {
                return Input.Configuration.Variant.SupportsFixedWindowScalers;
            }
        }

        public bool CanAssignFixedWindow
        {
            get
            {
                // The && skips the None query over the configuration's fixed windows on canvases
                // when the variant lacks fixed-window support; otherwise that query decides, by
                // matching each window's Input against this connector.
                return
                    SupportsFixedWindowScalers
                    &&
                    Input
                        .Configuration
                        .FixedWindowsOnCanvases
                        .None
                        (
                            w => w.Input == Input
                        );
            }
        }

        public bool CanAssignFlexibleWindow
        {
            get
            {
                // Passes both the input and the canvas, so the result depends on which canvas this
                // view model was created for.
                return
                    Input
                        .Configuration
                        .ConfigurationInfo
                        .CanAdd
                        (
                            Input,
                            Canvas
                        );
            }
        }

        /// <summary>
        /// Neither flag is stored, so bound views only re-read them when these notifications are
        /// raised after window changes.
        /// </summary>
        public void RefreshOnWindowPropertyChanged()
        {
            RaisePropertyChanged( nameof( CanAssignFixedWindow ) );
            RaisePropertyChanged( nameof( CanAssignFlexibleWindow ) );
        }
       
        [WCCommand( nameof( AddFixedWindow ), nameof( CanAssignFixedWindow ) )]
        public async Task AddFixedWindow( object location )
        {
            // With no Messenger nothing is published, and a location that isn't a PortablePoint is
            // sent as null rather than rejected.
            Messenger
                ?.Publish
                    (
                        new VideoInputConnectorAddToCanvasMessage
                        (
                            this,
                            Input,
                            location as PortablePoint,
                            Panther.Core.Model.DragAndDrop.WindowScalerType.Fixed
                        )
                    );
        }

        [WCCommand( nameof( AddFlexibleWindow ), nameof( CanAssignFlexibleWindow ) )]
        public async Task AddFlexibleWindow( object location )
        {
            Messenger
                ?.Publish
                    (
                        new VideoInputConnectorAddToCanvasMessage
                        (
                            this,
                            Input,
                            location as PortablePoint,
                            Panther.Core.Model.DragAndDrop.WindowScalerType.Flexible
                        )
                    );
        }

        [WCCommand( nameof( ChooseEquipment ) )]
        public async void ChooseEquipment(  )
        {
            using
            (
                var mpdvm
                    =
                    ObjectCreator
                        .CreateAndStart<EquipmentSourceSelectionDialogViewModel>
                        (
                            Input
                        )
            )
            {
                // The using block disposes the dialog view model only after this awaited dialog
                // completes or throws.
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
