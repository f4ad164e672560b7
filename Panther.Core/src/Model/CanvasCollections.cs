/*
 * Holds a canvas's layouts and windows, plus the canvas-wide colour options. Both collections keep
 * each item's Canvas reference in step with membership: it points at the owning canvas on insert
 * and at Canvas.NoCanvas on removal. The window collection also publishes add and remove messages
 * through its messenger when one is set. It can also reorder its windows and renumber their
 * z-order.
 */
using System.Linq;
using Panther.Core.Devices;
using Panther.Core.Extensions;
using Panther.Core.ViewModels;

namespace Panther.Core.Model
{
    public class CanvasLayoutCollection : VersionedObservableNotifiableCollection<Layout>
    {
        public Canvas Canvas { get; set; }

        public void Create(Canvas canvas, DeviceConfiguration configuration)
        {
            Canvas = canvas;
            Configuration = configuration;
        }

        protected override void OnInsertItem(int index, Layout item)
        {
            item.Canvas = Canvas;
        }

        protected override void OnRemoveItem(int index)
        {
            // This reads this[index], so it relies on being called while the item is still in the
            // collection.
            this[index].Canvas = Core.Model.Canvas.NoCanvas;
        }
    }

    public class CanvasOptions : DeviceModel
    {
        public CanvasOptions()
        {
            FullName = NameFormat;

            SetValue(ColourScale.SDR_YCCL_709, nameof(ColourRange), Operation.DefaultValue, true, true);
        }

        public override string ToString()
        {
            return $"CanvasOptions";
        }

        public ColourScale ColourRange
        {
            get => (ColourScale)GetValue(nameof(ColourRange));
            // The colour range is stored through SetValueNoTrackUndo rather than SetValue.
            set => SetValueNoTrackUndo(value, nameof(ColourRange));
        }

        public static readonly string NameFormat = "CanvasOptions";
    }

    public class CanvasWindowCollection : VersionedObservableNotifiableCollection<Window>
    {
        public Canvas Canvas { get; set; }

        public void Create(Canvas canvas, DeviceConfiguration configuration)
        {
            Canvas = canvas;
            Configuration = configuration;
        }

        protected override void OnInsertItem(int index, Window item)
        {
            item.Canvas = Canvas;

            // No message is sent when Messenger is null. The window's Canvas is already set by the
            // time subscribers receive the message.
            Messenger?
                .Publish(new WindowAddingMessage(this, Canvas, item));
        }

        protected override void OnRemoveItem(int index)
        {
            var window = this[index];

            window.Canvas = Core.Model.Canvas.NoCanvas;

            Messenger?
                .Publish(new WindowRemovedMessage(this, Canvas, window));
        }

        public void Sort<TKey>(System.Func<Window, TKey> keySelector)
        {
            // Each pass moves the window that belongs at position i from its current index into i,
            // and earlier positions are already settled. For example, C,A,B sorted by name moves A
            // to 0 to give A,C,B, then B to 1 to give A,B,C.
            var orderedWindows = this.OrderBy(keySelector).ToList();
            for (var i = 0; i < orderedWindows.Count; i++)
            {
                Move(this.IndexOf(orderedWindows[i]), i);
            }
        }

        public void MakeZordersConsecutive()
        {
            // Only flagged windows are numbered, counting from 0 in collection order, and the
            // others keep their Zorder. For example, flagged, unflagged, flagged gives 0,
            // unchanged, 1.
            var z = 0;
            foreach (var window in this)
            {
                if (window.ShouldMakeZOrderConsecutive)
                {
                    window.Zorder = z++;
                }
            }
        }
    }
}
