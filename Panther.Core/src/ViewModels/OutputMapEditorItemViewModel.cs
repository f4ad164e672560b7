/*
 * Editor item for an output map. It exposes the map's output connector as its data item and the
 * map's width and height as its size. It also offers a command that opens the packaged-output
 * dialog.
 */
using Panther.Core.Providers;
using Panther.Core.Model;
using Panther.Core.ViewModels.Dialogs;
using System;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels
{
    public class OutputMapEditorItemViewModel : ViewportEditorItemViewModel<OutputMap>
    {
        public override object DataItem => ItemT?.OutputConnector as object;

        public override PortableSize ActualSize => new PortableSize(ItemT.MapWidth, ItemT.MapHeight);


        [WCCommand("ManagePackageOutput")]
        public async Task ManagePackageOutput()
        {
            try
            {
                UsageReporting.ReportUsage("EditorItem_ManagePackageOutput", ItemT?.FullName ?? "");
                // The dialog is built from the map's connector and layout and is disposed once it
                // closes. Any failure is swallowed.
                using (var vm = ObjectCreator.CreateAndStart<ManagePackagedOutputDialogViewModel>(new Tuple<VideoOutputConnector, Layout>(ItemT.OutputConnector, ItemT.Layout)))
                {
                    await InteractionService.ShowContentDialogAsync(vm);
                }
            }
            catch { }
        }
    }
}
