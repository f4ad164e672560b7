/*
 * Keeps child Window objects positioned and sized relative to their parent placeable items. Two
 * messenger subscriptions feed it: property changes on a parent item, and wall pixel size changes.
 * From each child's relative fractions and the parent's canvas size, centre and rotation, it
 * recomputes the child's absolute CenterX, CenterY, Width, Height or Rotation. A wall size change
 * reapplies all four geometry properties to every window, and also to every output when the sender
 * is a VideoWallViewModel. Disposal unsubscribes both tokens, and the _disposed flag makes
 * disposal run only once.
 */
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.MVVM;
using Panther.Core.Model;
using Panther.Core.ViewModels;
using System;
using System.Linq;

namespace Panther.Core.Services
{
    public class WindowParentPropertyProvider : MvxModel, IWindowParentPropertyProvider
    {
        private MvxSubscriptionToken? _propertyChangedMessageToken;
        private MvxSubscriptionToken? _wallPixelSizeChangedMessageToken;
        private bool _disposed;

        public WindowParentPropertyProvider()
        {
            // The messenger is resolved from the IoC container, which must already have an
            // IMvxMessenger registered.
            _propertyChangedMessageToken = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<PropertyChangedMessage>(OnPropertyChangedMessage);
            _wallPixelSizeChangedMessageToken = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<WallPixelSizeChangedMessage>(OnWallPixelSizeChanged);
        }

        private void OnWallPixelSizeChanged(WallPixelSizeChangedMessage message)
        {
            foreach (var w in message.Canvas.WindowList)
            {
                SetAllChildValues(w);
            }

            if (message.Sender is VideoWallViewModel videoWallViewModel)
            {
                foreach (var output in videoWallViewModel.WallLayout.OutputList)
                {
                    SetAllChildValues(output);
                }
            }
        }

        /// <summary>
        /// Items that are not parents are skipped, and only children of type Window are updated.
        /// Old and new values are the parent's current values, and the Width and Height cases
        /// recompute both centres again.
        /// </summary>
        private void SetAllChildValues(IPlaceableItem item)
        {
            if (item.IsParent)
            {
                foreach (var child in item.Children.OfType<Window>())
                {
                    SetChildValues(item, child, "CenterX", item.CanvasCenterX, item.CanvasCenterX);
                    SetChildValues(item, child, "CenterY", item.CanvasCenterY, item.CanvasCenterY);
                    SetChildValues(item, child, "Width", item.CanvasWidth, item.CanvasWidth);
                    SetChildValues(item, child, "Height", item.CanvasHeight, item.CanvasHeight);
                }
            }
        }

        /// <summary>
        /// New X is round(RelativeX * CanvasWidth + CanvasCenterX); for example, 0.25 * 400 + 1000
        /// = 1100. It is paired with the unrounded relative Y, rotated about the parent centre by
        /// CanvasRotation, and only X is written back.
        /// </summary>
        private static void SetCenterX(IPlaceableItem parent, Window child, string propertyName, int oldValue, int newValue)
        {
            var previousCenterX = CalculateNewValueNoRound(child.RelativeX, parent.CanvasWidth, offset: oldValue);
            var previousCenterY = CalculateNewValueNoRound(child.RelativeY, parent.CanvasHeight, offset: parent.CanvasCenterY);
            var previousPoint = new PortablePoint(previousCenterX, previousCenterY);

            int centerX = CalculateNewValue(child.RelativeX, parent.CanvasWidth, offset: parent.CanvasCenterX);
            // Only previousPoint.Y affects the result here.
            var point = TransformableRect.RotatePoint(parent.CanvasRotation, new PortablePoint(centerX, previousPoint.Y), parent.CanvasCenterX, parent.CanvasCenterY);

            SetChildProperty(child, (int)Math.Round(point.X, 0), nameof(Window.CenterX));
        }

        private static void SetCenterY(IPlaceableItem parent, Window child, string propertyName, int oldValue, int newValue)
        {
            var previousCenterX = CalculateNewValueNoRound(child.RelativeX, parent.CanvasWidth, offset: parent.CanvasCenterX);
            var previousCenterY = CalculateNewValueNoRound(child.RelativeY, parent.CanvasHeight, offset: oldValue);
            var previousPoint = new PortablePoint(previousCenterX, previousCenterY);

            int centerY = CalculateNewValue(child.RelativeY, parent.CanvasHeight, offset: parent.CanvasCenterY);
            var point = TransformableRect.RotatePoint(parent.CanvasRotation, new PortablePoint(previousPoint.X, centerY), parent.CanvasCenterX, parent.CanvasCenterY);

            SetChildProperty(child, (int)Math.Round(point.Y, 0), nameof(Window.CenterY));
        }

        private void OnPropertyChangedMessage(PropertyChangedMessage message)
        {
            // Other senders, and parents without Window children, cause no change.
            if (message.Sender is IPlaceableItem item && item.IsParent)
            {
                // Values that are not boxed ints become 0.
                var newValue = message.NewValue is int newInt ? newInt : 0;
                var oldValue = message.OldValue is int oldInt ? oldInt : 0;

                foreach (var child in item.Children.OfType<Window>())
                {
                    SetChildValues(item, child, message.PropertyName, oldValue, newValue);
                }
            }

        }

        private static void SetChildValues(IPlaceableItem parent, Window child, string propertyName, int oldValue, int newValue)
        {
            // Property names other than these five fall through with no effect.
            switch (propertyName)
            {
                case nameof(Window.CenterX):
                    SetCenterX(parent, child, propertyName, oldValue, newValue);
                    break;
                case nameof(Window.CenterY):
                    SetCenterY(parent, child, propertyName, oldValue, newValue);
                    break;
                case nameof(Window.Width):
                    // For example, width = round(0.5 * 400) = 200. Both centres are then
                    // recomputed, because the relative offsets scale with the parent size.
                    SetChildProperty(child, CalculateNewValue(child.RelativeWidth, parent.CanvasWidth), nameof(Window.Width));
                    SetCenterX(parent, child, nameof(Window.CenterX), child.CenterX, child.CenterX);
                    SetCenterY(parent, child, nameof(Window.CenterY), child.CenterY, child.CenterY);
                    break;
                case nameof(Window.Height):
                    SetChildProperty(child, CalculateNewValue(child.RelativeHeight, parent.CanvasHeight), nameof(Window.Height));
                    SetCenterY(parent, child, nameof(Window.CenterY), child.CenterY, child.CenterY);
                    SetCenterX(parent, child, nameof(Window.CenterX), child.CenterX, child.CenterX);
                    break;
                case nameof(Window.Rotation):
                    // Uses the rotation carried in the message rather than parent.CanvasRotation,
                    // and keeps the values unrounded so rounding happens only once, after
                    // rotation.
                    var centerX = CalculateNewValueNoRound(child.RelativeX, parent.CanvasWidth, offset: parent.CanvasCenterX);
                    var centerY = CalculateNewValueNoRound(child.RelativeY, parent.CanvasHeight, offset: parent.CanvasCenterY);
                    var point = new PortablePoint(centerX, centerY);

                    var rotatedPoint = TransformableRect.RotatePoint(newValue, point, parent.CanvasCenterX, parent.CanvasCenterY);
                    SetChildProperty(child, (int)Math.Round(rotatedPoint.X,0), nameof(Window.CenterX));
                    SetChildProperty(child, (int)Math.Round(rotatedPoint.Y,0), nameof(Window.CenterY));
                    // The child's own rotation is set to the parent's new rotation value.
                    SetChildProperty(child, newValue, nameof(Window.Rotation));
                    break;
            }

        }

        /// <summary>
        /// Math.Round defaults to round-half-to-even, so 0.25 * 10 + 0 = 2.5 gives 2.
        /// </summary>
        private static int CalculateNewValue(double relativeValue, double parentValue, int offset = 0) 
            => (int)Math.Round((relativeValue * parentValue) + offset, 0);
        private static double CalculateNewValueNoRound(double relativeValue, double parentValue, int offset = 0)
            => (relativeValue * parentValue) + offset;

        private static void SetChildProperty(Window child, int newValue, string propertyName)
        {
            // Writes with Operation.OriginalValue through the window's own SetValue.
            child.SetValue(newValue, propertyName, Operation.OriginalValue, true, false);
        }

        public void CleanUp()
        {
            Dispose();
        }

        /// <summary>
        /// Runs base disposal first, then unsubscribes through Dispose(true).
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    OnDisposeManaged();
                }
                OnDisposeUnmanaged();
                _disposed = true;
            }
        }

        protected virtual void OnDisposeUnmanaged() { }

        /// <summary>
        /// Unsubscribes through the Messenger property, not the container-resolved instance used in
        /// the constructor.
        /// </summary>
        protected virtual void OnDisposeManaged()
        {
            Messenger?.UnsubscribeGuarded(ref _propertyChangedMessageToken);
            Messenger?.UnsubscribeGuarded(ref _wallPixelSizeChangedMessageToken);
        }
    }
}
