/*
 * Keeps the snap-line view models shown on a video wall canvas when an item is placed against
 * another item. Create must run first: it stores the wall view model, sets up a one-shot 600 ms
 * timer and subscribes to AutoRemoveSnapLineMessage on the main thread. The add methods measure
 * the gap between the source rectangle and the bounding box of the rotated target. If a line of
 * that orientation already sits at the position, it is updated; otherwise all lines of that
 * orientation are replaced by a new one. With auto-removal, each add restarts the timer, and when
 * it expires it publishes the message that clears all lines.
 */
using System;
using System.Timers;

using Panther.Core.MVVM;
using Panther.Core.Model;
using Panther.Core.Extensions;
using Panther.Core.ViewModels;

using MvvmCross.Plugin.Messenger;

namespace Panther.Core.Providers.Guidelines
{
    public class CanvasSnapLineProvider : MvxModel, IDisposable
    {
        public ObservableNotifiableCollection<SnapLineViewModel> SnapLines { get; set; } = new ObservableNotifiableCollection<SnapLineViewModel>();
        /// <summary>
        /// Its Elapsed handler only publishes a message; the collection itself is cleared by the
        /// subscription, which runs on the main thread.
        /// </summary>
        readonly System.Timers.Timer _timer = new System.Timers.Timer();

        public VideoWallViewModel VideoWallViewModel { get; private set; }

        MvxSubscriptionToken _autoRemoveSnapLineMessageToken;

        bool _disposed = false;

        public void Create(VideoWallViewModel videoWallViewModel)
        {
            this.VideoWallViewModel = videoWallViewModel;

            _timer.Elapsed += _timer_Elapsed;
            _timer.AutoReset = false;
            _timer.Interval = 600;

            _autoRemoveSnapLineMessageToken = Messenger.SubscribeOnMainThread<AutoRemoveSnapLineMessage>(OnAutoRemoveSnapLine);
        }

        void OnAutoRemoveSnapLine(AutoRemoveSnapLineMessage obj)
        {
            ClearAllSnapLines();
        }

        void _timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Messenger?.Publish(new AutoRemoveSnapLineMessage(this));
        }

        public void AddVerticalSnapLine(PortableRect sourceItemRect, IPlaceableItem targetItem, int linePosition, bool autoRemoveSnapLine = false)
        {
            // Stopping here and starting again at the end restarts the 600 ms countdown. Lines
            // therefore clear 600 ms after the last auto-removing call.
            if (autoRemoveSnapLine)
            {
                _timer.Stop();
            }

            var sourceRect = sourceItemRect;

            // The rotation is applied first, so a rotated target is measured by the axis-aligned
            // box that encloses it.
            var targetRect = new TransformableRect(targetItem.CanvasLeft, targetItem.CanvasTop, targetItem.CanvasWidth, targetItem.CanvasHeight);
            targetRect.RotateTransform(targetItem.CanvasRotation);

            var targetArea = targetRect.BoundingBox;

            var _top = targetArea.Top;
            var _bottom = sourceRect.Bottom;
            var _height = targetArea.Height;
            var _sourceHeight = sourceRect.Height;

            // The target counts as the upper item unless the source starts above the target's
            // unrotated top. Then the roles swap, so _top and _height belong to the upper item and
            // _bottom and _sourceHeight to the lower one.
            if (sourceRect.Top < targetItem.CanvasTop)
            {
                _top = sourceRect.Top;
                _bottom = targetArea.Bottom;
                _height = sourceRect.Height;
                _sourceHeight = targetArea.Height;
            }

            var _globalBottom = _top + _height;
            // The lower item's top minus the upper item's bottom, each truncated to int. A target
            // spanning 100..150 and a source spanning 200..240 give 200 - 150 = 50; a source
            // starting at 130 gives -20, a 20-unit overlap.
            var _offset = (int)(_bottom - _sourceHeight) - (int)_globalBottom;

            var point = new PortablePoint(linePosition, _top);

            // Runs from the top of the upper item to the bottom of the lower one, 240 - 100 = 140
            // in the example above.
            double length = _bottom - _top;

            var vertSnapLine = SnapLines.FirstOrDefault(s => s.SnapLine is VerticalSnapLine && (s.SnapLine).From.X == linePosition);

            if (vertSnapLine == null)
            {
                // A new position replaces every vertical line, so lines added here never pile up.
                ClearVerticalSnapLines();
                // An overlap reduces the upper item's height, e.g. 50 + (-20) = 30; with no
                // overlap the full height is passed.
                var d = _offset < 0 ? _height + _offset : _height;
                var snapLine = new VerticalSnapLine(_offset, point, length, d, _sourceHeight);
                SnapLines.Add(ObjectCreator.Create<VerticalSnapLineViewModel>((snapLine, VideoWallViewModel)));
            }
            else
            {
                vertSnapLine.UpdateSnapLine(_offset, point, length, _offset < 0 ? _height + _offset : _height, _sourceHeight);
            }

            if (autoRemoveSnapLine)
            {
                _timer.Start();
            }
        }

        public void AddHorizontalSnapLine(PortableRect sourceItemRect, IPlaceableItem targetItem, int linePosition, bool autoRemoveSnapLine = false)
        {
            if (autoRemoveSnapLine)
            {
                _timer.Stop();
            }

            var sourceRect = sourceItemRect;

            var targetRect = new TransformableRect(targetItem.CanvasLeft, targetItem.CanvasTop, targetItem.CanvasWidth, targetItem.CanvasHeight);
            targetRect.RotateTransform(targetItem.CanvasRotation);

            var targetArea = targetRect.BoundingBox;

            var _left = targetArea.Left;
            var _right = sourceRect.Right;
            var _width = targetArea.Width;
            var _sourceWidth = sourceRect.Width;

            // Same role swap as the vertical case, on the x axis and against the target's
            // unrotated left edge.
            if (sourceRect.Left < targetItem.CanvasLeft)
            {
                _left = sourceRect.Left;
                _right = targetArea.Right;
                _width = sourceRect.Width;
                _sourceWidth = targetArea.Width;
            }

            var _globalRight = _left + _width;
            // The gap between the right edge of the left item and the left edge of the right item,
            // negative when they overlap.
            var _offset = (int)(_right - _sourceWidth) - (int)_globalRight;

            var point = new PortablePoint(_left, linePosition);

            double length = _right - _left;

            var horSnapLine = SnapLines.FirstOrDefault(s => s.SnapLine is HorizontalSnapLine && (s.SnapLine).From.Y == linePosition);

            if (horSnapLine == null)
            {
                ClearHorizontalSnapLines();
                var offsetValue = _offset < 0 ? _width + _offset : _width;
                var snapLine = new HorizontalSnapLine(_offset, point, length, offsetValue, _sourceWidth);
                SnapLines.Add(ObjectCreator.Create<HorizontalSnapLineViewModel>((snapLine, VideoWallViewModel)));
            }
            else
            {
                horSnapLine.UpdateSnapLine(_offset, point, length, _offset < 0 ? _width + _offset : _width, _sourceWidth);
            }

            if (autoRemoveSnapLine)
            {
                _timer.Start();
            }
        }

        public void ClearVerticalSnapLines()
        {
            SnapLines.RemoveAll(s => s.SnapLine is VerticalSnapLine);
        }

        public void ClearHorizontalSnapLines()
        {
            SnapLines.RemoveAll(s => s.SnapLine is HorizontalSnapLine);
        }

        public void ClearAllSnapLines()
        {
            ClearHorizontalSnapLines();
            ClearVerticalSnapLines();
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The flag makes cleanup run once, and later calls do nothing. Managed cleanup runs only
        /// on an explicit Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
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
        protected virtual void OnDisposeManaged()
        {
            // Releases the messenger subscription, skipped when Messenger is null, and then the
            // timer.
            Messenger?.UnsubscribeGuarded(ref _autoRemoveSnapLineMessageToken);
            _timer.Dispose();
        }
        #endregion
    }
}
