using System;
using System.Collections;
using System.Linq;
using System.Threading.Tasks;
using Panther.Core.Model;
using Panther.Core.ViewModels.Editor;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Services;
using System.Numerics;
using Panther.Core.Helpers;
using Panther.Core.Extensions;
using Panther.Core.MVVM;
using Panther.Core.Providers;

namespace Panther.Core.ViewModels
{
	/// <summary>
	/// A viewmodel for items placed on the editor
	/// </summary>
	public abstract class EditorItemViewModel : BaseViewModel, IEditorItemViewModel, IHierarchicalItem
	{
		private IPlaceableItem _item;
		private bool _isHighlighted;
		private bool _isEnabled = true;
		private MvxSubscriptionToken _wallPixelSizeChangingMessageToken;
		private MvxSubscriptionToken _wallPixelSizeChangedMessageToken;
		private MvxSubscriptionToken _editorPixelModeChangedMessageToken;
		private MvxSubscriptionToken _editorItemPositionChangedMessageToken;
		private MvxSubscriptionToken _propertyChangedMessageToken;
		private MvxSubscriptionToken _operationChanged;

		protected EditorItemViewModel()
		{
		}

		public IEnumerable Children => null;

		private bool _maintainAspectRatio = true;

		protected abstract void DoPropertyChangedMessage(PropertyChangedMessage obj);
		public abstract int Rotation { get; set; }

		public bool IsExpanded { get { return false; } set { } }

		/// <summary>
		/// A service to work with the EditorItems
		/// </summary>
		[MvvmCross.IoC.MvxInjectAttribute]
		public IEditorItemService EditorItemService { get; set; }

		/// <summary>
		/// The edtor Item
		/// </summary>
		public IPlaceableItem Item
		{
			get
			{
				return _item;
			}
			set
			{
				_item = value;
				RaisePropertyChanged("DataItem");
			}
		}

		/// <summary>
		/// The item data context 
		/// </summary>
		public virtual object DataItem { get { return Item; } }

		/// <summary>
		/// ActualSize of the child item.  This size is used by the Bezel Adjust tool when dragged out.
		/// </summary>
		public virtual PortableSize ActualSize
		{
			get
			{
				return new PortableSize(0, 0);
			}
		}

		/// <summary>
		/// The parent view model
		/// </summary>
		public VideoWallViewModel AssignedVideoWallViewModel { get; set; }

		/// <summary>
		/// Called by ObjectCreator with the item and the video wall that shows it.
		/// </summary>
		public void Create(IPlaceableItem m, VideoWallViewModel parent)
		{
			Item = m;
			AssignedVideoWallViewModel = parent;
		}

		protected void ForceRotationStateChange()
		{
			//WORKAROUND - this forces the rotationState to semi-reset so we can call HandleRotate and execute the final logic
			switch (RotationHelper.NormalizeRotation(this.Rotation))
			{
				case < 90:
					RotationContext.ChangeStateAsync(new ItemRotationStateQuadrant1(RotationContext), nameof(ForceRotationStateChange));
					break;
				case < 180:
					RotationContext.ChangeStateAsync(new ItemRotationStateQuadrant2(RotationContext), nameof(ForceRotationStateChange));
					break;
				case < 270:
					RotationContext.ChangeStateAsync(new ItemRotationStateQuadrant3(RotationContext), nameof(ForceRotationStateChange));
					break;
				case < 360:
					RotationContext.ChangeStateAsync(new ItemRotationStateQuadrant4(RotationContext), nameof(ForceRotationStateChange));
					break;
				default:
					RotationContext.ChangeStateAsync(new ItemRotationStateQuadrant1(RotationContext), nameof(ForceRotationStateChange));
					break;
			}
		}

		#region Properties

		/// <summary>
		/// The item's left position
		/// </summary>
		public double Left
		{
			get { return Item.EditorLeft; }
		}

		/// <summary>
		/// The item's left position with bezel
		/// </summary>
		public double LeftNoBezel
		{
			get { return Left + Item.BezelLeft; }
		}

		/// <summary>
		/// The item's top position
		/// </summary>
		public double Top
		{
			get
			{
				return Item.EditorTop;
			}
		}

		/// <summary>
		/// The item's top position with bezel
		/// </summary>
		public double TopNoBezel
		{
			get { return Top + Item.BezelTop; }
		}

		/// <summary>
		/// The item's width
		/// </summary>
		public double Width
		{
			get
			{
				return Item.EditorWidth;
			}
		}

		public double WidthFull
		{
			get { return Item.EditorWidthFull; }
		}

		/// <summary>
		/// The item's height
		/// </summary>
		public double Height
		{
			get
			{
				return Item.EditorHeight;
			}
		}

		public double HeightFull
		{
			get { return Item.EditorHeightFull; }
		}

		public bool HasBezels
		{
			get
			{
				// Bezels are present when the four physical bezels sum above zero.
				return Item.PhysicalBezelTop + Item.PhysicalBezelBottom + Item.PhysicalBezelLeft + Item.PhysicalBezelRight > 0;
			}
		}

		public int BezelLeft
		{
			get
			{
				return Item.BezelLeft;
			}
		}

		public int BezelTop
		{
			get
			{
				return Item.BezelTop;
			}
		}

		public int BezelRight
		{
			get
			{
				return Item.BezelRight;
			}
		}

		public int BezelBottom
		{
			get
			{
				return Item.BezelBottom;
			}
		}

		/// <summary>
		/// The center of the item content (not physical w/h)
		/// </summary>
		public PortablePoint ContentCenter
		{
			get
			{
				return new PortablePoint(WallPixelHelper.MicronsToWallPixels(Left + WidthFull / 2), WallPixelHelper.MicronsToWallPixels(Top + HeightFull / 2));
			}
		}

		/// <summary>
		/// The minimum width the of the item
		/// </summary>
		public double ItemMinimumWidth { get { return 1; } }

		/// <summary>
		/// The minimum height the of the item
		/// </summary>
		public double ItemMinimumHeight { get { return 1; } }

		/// <summary>
		/// The item's aspect ratio
		/// </summary> 
		public double AspectRatio
		{
			get
			{
				return Item.AspectRatio;
			}
			set
			{
				Item.AspectRatio = value;
			}
		}

		public double CanvasAspectRatio
		{
			get
			{
				return Item.CanvasAspectRatio;
			}
			set
			{
				Item.CanvasAspectRatio = value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether to show width and height size without bezel.
		/// </summary>
		/// <value>
		///   <c>true</c> if show width and height size without bezel; otherwise, <c>false</c>.
		/// </value>
		public bool ShowWidthAndHeightSizeWithoutBezel
		{
			get
			{
				// Canvas mode shows sizes with no bezel distinction.
				return HasBezels && Application.ApplicationSettings.EditorPixelMode != PixelMode.Canvas;
			}
		}

		/// <summary>
		/// Returns a value indicating the item is allowed to be a parent for another item or not
		/// </summary>
		public virtual bool IsParentable
		{
			get { return false; }
		}

		/// <summary>
		/// Removes the specified item from the parent.  This is public, but is a little dangerous in terms of usage if you just call it,
		/// it won't be removed properly from the layout.  Should be called from our service.
		/// </summary>
		/// <param name="item">The item.</param>
		public void RemoveChild(IPlaceableItem item)
		{
			Item.Children.Remove(item);
		}

		/// <summary>
		/// The parent of this editorItem, if any
		/// </summary>
		public EditorItemViewModel Parent
		{
			get
			{
				// Parent is null when no editor item wraps Item.Parent, including the NoParent
				// placeholder.
				return AssignedVideoWallViewModel.AllEditorItems.FirstOrDefault(w => w.Item == Item.Parent);
			}
		}

		/// <summary>
		/// Item used to select parent of this item.  This it from the ParentTree.cs control
		/// </summary>
		public IPlaceableItem SelectedParentItem
		{
			set
			{
				Item.Parent = value;
				RaisePropertyChanged("SelectedParentItem");
			}
			get
			{
				// The NoParent placeholder is reported as null so the parent picker shows no
				// selection.
				return Item.Parent != DeviceModel.NoParent ? Item.Parent : null;
			}
		}

		/// <summary>
		/// if an item is a parent of something, we need to store values relative to its position on the editor
		/// </summary>
		protected virtual void CalculateChildRelativeValues()
		{

		}

		#endregion

		#region Size and Position

		/// <summary>
		/// Gets the x pixel size for the item
		/// </summary>
		/// <value>The x pixel size.</value>
		public double XPixelSize
		{
			get { return Item.XPixelSize; }
		}

		public double YPixelSize
		{
			get { return Item.YPixelSize; }
		}

		/// <summary>
		/// Gets the calculated x pixel size for the item, this determines the size based on resolution
		/// </summary>
		/// <value>The calculated x pixel size.</value>
		public double CalculatedXPixelSize
		{
			get { return Item.CalculatedXPixelSize; }
		}

		public double CalculatedYPixelSize
		{
			get { return Item.CalculatedYPixelSize; }
		}

		/// <summary>
		/// Sets the item's initial position if there is one
		/// </summary>
		public void SetInitialPosition()
		{
			if (Item.InitialDropPoint != null)
			{
				var canvas = ConfigurationService.Configuration.Variant.PixelEditorCanvasSize;
				var maxY = canvas;
				// The drop point is in canvas coordinates with the origin at the top-left, while
				// Move expects coordinates centered on the canvas, so half the canvas size is
				// subtracted; with a canvas of 1000 a drop at 700 becomes 200.
				var x = (int)Math.Round(Item.InitialDropPoint.X - (canvas / 2));
				var y = (int)Math.Round(Item.InitialDropPoint.Y - (maxY / 2));

				var halfItemWidth = Item.CanvasWidth / 2;
				var halfItemHeight = Item.CanvasHeight / 2;

				// The clamp keeps the whole item on the canvas: with a canvas of 1000 and an item
				// 200 wide, x is limited to -400..400 so neither edge passes ±500.
				EditorItemService.Move(this, x.Constrain(-(canvas / 2) + halfItemWidth, (canvas / 2) - halfItemWidth),
										y.Constrain(-(maxY / 2) + halfItemHeight, (maxY / 2 - halfItemHeight)));

				// Clearing the drop point makes this a one-shot placement, so later calls leave a
				// moved item where it is.
				Item.InitialDropPoint = null;
			}
		}

		private bool _dragResizeInProgress = false;

		public void DragResizeStarted()
		{
			_dragResizeInProgress = true;
		}

		public void DragResizeCompleted()
		{
			// The flag is cleared before OnSizeChangeCompleted, otherwise its guard would suppress
			// the final message.
			_dragResizeInProgress = false;
			OnSizeChangeCompleted();
		}

		public void OnSizeChangeCompleted()
		{
			// A completion raised while the user is still dragging is ignored, so the
			// size-completed message goes out once, from DragResizeCompleted.
			if (!_dragResizeInProgress)
			{
				Messenger?.Publish(new EditorItemSizeChangeCompletedMessage(this, Item));
				CalculateChildRelativeValues();
			}
		}

		/// <summary>
		/// Maintain aspect ratio of the item
		/// </summary>
		public bool MaintainAspectRatio
		{
			get
			{
				return _maintainAspectRatio;
			}
			set
			{
				_maintainAspectRatio = value;

				// The ratio is captured at the moment the lock is switched on, so the current
				// shape is the one held, not an earlier one.
				if (_maintainAspectRatio)
				{
					//capture the ratio individually
					Item.CaptureAspectRatio();
				}

				RaisePropertyChanged("MaintainAspectRatio");
			}
		}

		/// <summary>
		/// Snap to center temporary positon offset saved 
		/// </summary>
		/// <value>The center offset x.</value>
		public int CenterSnapOffsetX { get; set; }

		/// <summary>
		/// Snap to center temporary positon offset saved 
		/// </summary>
		/// <value>The center offset y.</value>
		public int CenterSnapOffsetY { get; set; }
		#endregion

		#region Selection
		/// <summary>
		/// Gets or sets a value indicating whether this instance is highlighted.
		/// </summary>
		/// <value><c>true</c> if this instance is highlighted; otherwise, <c>false</c>.</value>
		public bool IsHighlighted
		{
			get { return _isHighlighted; }
			set
			{
				_isHighlighted = value;
				RaisePropertyChanged("IsHighlighted");
			}
		}


		/// <summary>
		/// Gets a value indicating whether this instance is selected.
		/// </summary>
		/// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
		public bool IsSelected
		{
			get { return Item is ISelectable placeableItem && placeableItem.IsSelected; }
			set
			{
				if (Item is ISelectable item)
				{
					item.IsSelected = value;
				}
				RaisePropertyChanged("IsSelected");
			}
		}

		public virtual bool IsChildSelected { get { return false; } }

		/// <summary>
		/// if a source is selected, we need to show settings for their children, if any
		/// </summary>
		public virtual Label SourceTextChildLabel { get; }

		/// <summary>
		/// Determines if the item can be selected by click
		/// </summary>
		public bool CanSelect
		{
			get
			{
				return IsVisible && !IsLocked;
			}
		}

		public virtual bool IsSelectable
		{
			get
			{
				return !IsLocked && IsEnabled;
			}
		}

		public virtual bool IsLocked
		{
			// A missing item reads as unlocked; the setter still requires a non-null Item.
			get { return Item?.IsLocked == true; }
			set
			{
				Item.IsLocked = value;

				// A locked item cannot stay selected, so locking deselects it.
				if (IsLocked)
				{
					IsSelected = false;
				}

				RaisePropertyChanged("IsLocked");
			}
		}

		public bool IsVisible
		{
			get
			{
				return Item?.IsVisible == true;
			}
			set
			{
				Item.IsVisible = value;

				// A hidden item cannot stay selected, so hiding deselects it.
				if (!IsVisible)
				{
					IsSelected = false;
				}

				RaisePropertyChanged("IsVisible");
			}
		}

		public virtual bool IsEnabled
		{
			get { return _isEnabled; }
			set
			{
				_isEnabled = value;
				RaisePropertyChanged(nameof(IsEnabled));
				// IsSelectable depends on IsEnabled, so both are raised together.
				RaisePropertyChanged(nameof(IsSelectable));
			}
		}

		public void RefreshIsEnabled()
		{
			RaisePropertyChanged(nameof(IsSelectable));
			RaisePropertyChanged(nameof(IsEnabled));
		}
		#endregion

		#region Rotation
		public ItemRotationContext RotationContext { get; set; }

		#endregion

		#region Setup/Clean
		/// <summary>
		/// Setup and subscribe to messages
		/// </summary>
		public override void Start()
		{
			// The rotation context is created before any subscription, since handlers and
			// ForceRotationStateChange use it.
			RotationContext = ObjectCreator.Create<ItemRotationContext>(this);

			_wallPixelSizeChangingMessageToken = Messenger.Subscribe<WallPixelSizeChangingMessage>(DoWallPixelSizeChanging);
			_wallPixelSizeChangedMessageToken = Messenger.Subscribe<WallPixelSizeChangedMessage>(DoWallPixelSizeChanged);
			_editorPixelModeChangedMessageToken = Messenger.Subscribe<EditorPixelModeChangingMessage>(DoEditorPixelModeChanged);

			// Position and property handlers run on the main thread because they raise bound
			// property changes; the pixel-size handlers run on the publisher's thread so the new
			// sizes are applied before the publish call returns.
			_editorItemPositionChangedMessageToken = Messenger.SubscribeOnMainThread<EditorItemPositionChangedMessage>(UpdateSelectedItemsPosition);
			_propertyChangedMessageToken = Messenger.SubscribeOnMainThread<PropertyChangedMessage>(DoPropertyChangedMessage);
			_operationChanged = Messenger.Subscribe<ConfigurationOperationChangedMesssage>(DoConfigurationOperationChanged);

			if (Item != null)
			{
				//initial call to figure out pixel mode to determine how to display
				Item.UpdatePixelMode();

				// Only zero is treated as unset, so a wall pixel size already stored with the item
				// survives Start.
				if (Item.WallXPixelSize == 0)
				{
					Item.WallXPixelSize = XPixelSize;
				}

				if (Item.WallYPixelSize == 0)
				{
					Item.WallYPixelSize = YPixelSize;
				}

				Item.CaptureAspectRatio();
			}

			base.Start();
		}

		protected override void OnDisposeManaged()
		{
			base.OnDisposeManaged();

			Messenger?.UnsubscribeGuarded(ref _wallPixelSizeChangingMessageToken);
			Messenger?.UnsubscribeGuarded(ref _wallPixelSizeChangedMessageToken);
			Messenger?.UnsubscribeGuarded(ref _editorPixelModeChangedMessageToken);
			Messenger?.UnsubscribeGuarded(ref _editorItemPositionChangedMessageToken);
			Messenger?.UnsubscribeGuarded(ref _propertyChangedMessageToken);
			Messenger?.UnsubscribeGuarded(ref _operationChanged);

			// The item is cleared only after unsubscribing, so no handler that dereferences Item
			// can run against a null item.
			RotationContext = null;
			Item = null;
		}

		/// <summary>
		/// Updates when wall pixel size is changing.
		/// </summary>
		/// <param name="obj">The object.</param>
		private void DoWallPixelSizeChanging(WallPixelSizeChangingMessage obj)
		{
			if (Item?.ShouldUpdateWallPixelSize(obj) == true)
			{
				// A zero wall size means none was recorded yet, so the incoming size stands in as
				// the old size and the rescale ratio becomes 1 instead of dividing from zero.
				Item.OldWallXPixelSize = Item.WallXPixelSize == 0 ? obj.XPixelSize : Item.WallXPixelSize;
				Item.OldWallYPixelSize = Item.WallYPixelSize == 0 ? obj.YPixelSize : Item.WallYPixelSize;

				// The old sizes must be stored before the new ones overwrite them, because
				// OnUpdateSizeValues and the item's rescaling read both.
				Item.WallXPixelSize = obj.XPixelSize;
				Item.WallYPixelSize = obj.YPixelSize;

				OnUpdateSizeValues();
			}
		}

		/// <summary>
		/// Updates when wall pixel size changed.
		/// </summary>
		/// <param name="obj">The object.</param>
		private void DoWallPixelSizeChanged(WallPixelSizeChangedMessage obj)
		{
			OnUpdateChangesForProperties();
		}

		private void DoEditorPixelModeChanged(EditorPixelModeChangingMessage obj)
		{
			Item.UpdatePixelMode();
			OnUpdateChangesForProperties();
		}

		/// <summary>
		/// Updates the selected items position.
		/// </summary>
		/// <param name="obj">The object.</param>
		private void UpdateSelectedItemsPosition(EditorItemPositionChangedMessage obj)
		{
			// The message goes to every item, so each item ignores those that are about another
			// item.
			if (obj.Item != Item)
			{
				return;
			}

			switch (obj.Action)
			{
				case PositionChangedAction.Update:
				case PositionChangedAction.RecordInitial:
					break;
				// Child-relative values are only recomputed when a move finishes, not on each
				// intermediate update.
				case PositionChangedAction.Completed:
					CalculateChildRelativeValues();
					break;
				default:
					return;
			}
		}

		/// <summary>
		/// Called when we need to update size values.
		/// </summary>
		/// <param name="updatePosition">if set to <c>true</c> [update position].</param>
		protected virtual void OnUpdateSizeValues(bool updatePosition = true)
		{
			switch (Application.ApplicationSettings.EditorPixelMode)
			{
				// In canvas mode physical pixels match wall pixels one to one, and no canvas size
				// or position is recomputed.
				case PixelMode.Canvas:
					Item.PhysicalXPixelSize = Item.WallXPixelSize;
					Item.PhysicalYPixelSize = Item.WallYPixelSize;
					return;
				case PixelMode.Physical:
					// Width and Height are truncated to whole units before dividing by the wall
					// pixel size, and the result is rounded to the nearest whole pixel count;
					// 1999.7 / 10 becomes 1999 / 10 = 199.9, which rounds to 200.
					int width = (int)Math.Round((int)Width / Item.WallXPixelSize, 0);
					int height = (int)Math.Round((int)Height / Item.WallYPixelSize, 0);
					var ew = Item.EditorWidth;
					var eh = Item.EditorHeight;

					if (Item.IsChild)
					{
						// A zero pixel count would divide by zero, so the physical pixel size
						// keeps its previous value when the item is narrower than half a wall
						// pixel.
						if (width > 0)
						{
							Item.PhysicalXPixelSize = ew / width;
						}

						if (height > 0)
						{
							Item.PhysicalYPixelSize = eh / height;
						}
					}
					else
					{
						// only do these if NOT child
						Item.CanvasWidth = width;
						Item.CanvasHeight = height;

						// The canvas center is rescaled from the old physical pixel size to the
						// wall pixel size, so it must be computed before PhysicalXPixelSize is
						// overwritten below; with a center of 50, physical size 20 and wall size
						// 10, the new center is 100.
						var xnew = (Item.CanvasCenterX * Item.PhysicalXPixelSize) / Item.WallXPixelSize;
						Item.CanvasCenterX = (int)Math.Round(xnew, 0);
						var ynew = (Item.CanvasCenterY * Item.PhysicalYPixelSize) / Item.WallYPixelSize;
						Item.CanvasCenterY = (int)Math.Round(ynew, 0);
						// The aspect ratio is recaptured after CanvasWidth and CanvasHeight
						// change, so later aspect-locked resizes use the new pixel dimensions.
						Item.CaptureAspectRatio();

						if (width > 0)
						{
							Item.PhysicalXPixelSize = ew / width;
						}
						if (height > 0)
						{
							Item.PhysicalYPixelSize = eh / height;
						}
					}

					break;
			}
		}

		/// <summary>
		/// Called when [update changes for properties].
		/// </summary>
		protected virtual void OnUpdateChangesForProperties()
		{
			RaisePropertyChanged("Left");
			RaisePropertyChanged("Top");
			RaisePropertyChanged("Width");
			RaisePropertyChanged("Height");
			RaisePropertyChanged("WidthFull");
			RaisePropertyChanged("HeightFull");

			RaisePropertyChanged("ShowWidthAndHeightSizeWithoutBezel");
			RaisePropertyChanged("BezelLeft");
			RaisePropertyChanged("BezelTop");
			RaisePropertyChanged("BezelRight");
			RaisePropertyChanged("BezelBottom");
			RaisePropertyChanged("ContentCenter");
		}

		#endregion

		#region Group

		private void DoConfigurationOperationChanged(ConfigurationOperationChangedMesssage obj)
		{
			RaisePropertyChanged("Left");
			RaisePropertyChanged("Top");
			RaisePropertyChanged("Width");
			RaisePropertyChanged("Height");
			RaisePropertyChanged("Rotation");
		}

		/// <summary>
		/// determines whether the selection rectangle intersects the  CanvasLeft/Top - CanvasLeft/Top+CanvasWidth/Height
		/// </summary>
		/// <param name="top"></param>
		/// <param name="left"></param>
		/// <param name="bottom"></param>
		/// <param name="right"></param>
		/// <returns></returns>
		public bool Intersects(double left, double top, double right, double bottom)
		{
			// The hit test uses the outer rectangle including bezels, rotated like the item, and
			// runs a separating-axis test against the selection rectangle's four corners.
			var transformRect = new TransformableRect(Left, Top, Width + BezelLeft + BezelRight, Height + BezelTop + BezelBottom);

			transformRect.RotateTransform(Rotation);
			var point1Movable = new Vector2((float)left, (float)top);
			var point2Movable = new Vector2((float)right, (float)top);
			var point3Movable = new Vector2((float)right, (float)bottom);
			var point4Movable = new Vector2((float)left, (float)bottom);

			// The corner order must run around the rectangle, matching movingCorners, so the edges
			// are formed correctly for the separating-axis test.
			var corners = new Vector2[] { (Vector2)transformRect.TopLeft, (Vector2)transformRect.TopRight, (Vector2)transformRect.BottomRight, (Vector2)transformRect.BottomLeft };
			var movingCorners = new Vector2[] { point1Movable, point2Movable, point3Movable, point4Movable };

			return MathEx.SATIntersects(corners, movingCorners);
		}

		public PortableRect GetBoundingBox(bool ignoreBezels = true)
		{
			TransformableRect transformRect;
			if (ignoreBezels)
			{
				// Without bezels the rectangle starts inside them at LeftNoBezel and TopNoBezel;
				// with bezels it starts at Left and Top and widens by both sides.
				transformRect = new TransformableRect(LeftNoBezel, TopNoBezel, Width, Height);
			}
			else
			{
				transformRect = new TransformableRect(Left, Top, Width + BezelLeft + BezelRight, Height + BezelTop + BezelBottom);
			}
			transformRect.RotateTransform(Rotation);

			return transformRect.BoundingBox;
		}

		public PortableRect GetBoundingBoxCanvas(bool ignoreBezels = true)
		{
			var left = Item.CanvasLeft;
			var top = Item.CanvasTop;
			var width = Item.CanvasWidth;
			var height = Item.CanvasHeight;

			// Including bezels moves the origin out by the left and top bezel and widens by both
			// sides; at CanvasLeft 100 with bezel 5 on each side and width 200, the box becomes 95
			// with width 210.
			if (!ignoreBezels)
			{
				left -= Item.CanvasBezelLeft;
				top -= Item.CanvasBezelTop;
				width += Item.CanvasBezelLeft + Item.CanvasBezelRight;
				height += Item.CanvasBezelTop + Item.CanvasBezelBottom;
			}

			var transformRect = new TransformableRect(left, top, width, height);
			transformRect.RotateTransform(Rotation);

			return transformRect.BoundingBox;
		}
		#endregion

		/// <summary>
		/// Called first and in the current thread, before PreDeleteItem
		/// </summary>
		/// <returns></returns>
		public async Task BeforeDeleteItem()
		{
			await OnBeforeDeleteItem();
		}

		/// <summary>
		/// Called first and in the current thread, before PreDeleteItem
		/// </summary>
		/// <returns></returns>
		protected virtual async Task OnBeforeDeleteItem()
		{
		}

		[WCCommand(nameof(DeleteItem), null)]
		public void DeleteItem()
		{
			Messenger?.Publish(new EditorItemDeletedMessage(this, Item));
		}
	}

	public abstract class EditorItemViewModel<T> : EditorItemViewModel where T : IPlaceableItem
	{
		public T ItemT
		{
			// The cast throws when Item holds an IPlaceableItem that is not a T.
			get { return (T)Item; }
			set { Item = value; }
		}
	}
}
