/*
 * Viewport collection owned by a layout that keeps each member's Layout in step with membership.
 * Inserting an item assigns the owning layout to it, and removing one resets it to
 * Layout.NoLayout. Create must set Layout before any insert.
 */
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Panther.Core.Devices;
using Panther.Core.Model;
namespace Panther.Core.Model
{
    public class LayoutOutputCollection : VersionedObservableNotifiableCollection<IViewport>
    {
        public Layout Layout { get; set; }
        public void Create(Layout layout, DeviceConfiguration configuration)
        {
            Layout = layout;
            Configuration = configuration;
        }
        protected override void OnInsertItem(int index, IViewport item)
        {
            item.Layout = this.Layout;
        }
        protected override void OnRemoveItem(int index)
        {
            this[index].Layout = Model.Layout.NoLayout;
        }
    }
}
