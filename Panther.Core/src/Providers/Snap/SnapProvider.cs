/*
 * Base for snap providers that hold X and Y snap item lists for the selected canvas and refresh
 * them when device models change. The constructor subscribes to property-changed messages on the
 * main thread, though the handler here does nothing. UpdateSnapLinesThrottled gathers bursts of
 * changes per device name and then calls OnUpdateSnapLinesForItem once. GenerateSnapLines must run
 * before CurrentCanvas is read, since it sets Configuration. SuspendUpdates drops changes until
 * ResumeUpdates refreshes the given items, and disposing unsubscribes the token.
 */
using MvvmCross.Base;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Helpers;
using Panther.Core.Model;
using Panther.Core.MVVM;
using Panther.Core.Services;
using Panther.Core.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Panther.Core.Providers.Snap;

public abstract class SnapProvider<T> : IDisposable, ISnapProvider
{
	private const string sTag = "snap";

	protected IMvxMessenger _messenger;
	private MvxSubscriptionToken _propertyChangedMessageToken;
	private bool _disposed;

	/// <summary>
	/// Keyed by DeviceModel.FullName; an entry exists only while its debounce wait is pending, so
	/// its presence marks an update in flight.
	/// </summary>
	private Dictionary<string, PropertyData> _debouncers = new();

	public SnapProvider(IMvxMessenger messenger)
	{
		_messenger = messenger;
		// The token is kept so OnDisposeManaged can unsubscribe this exact subscription.
		_propertyChangedMessageToken = _messenger.SubscribeOnMainThread<PropertyChangedMessage>(OnPropertyChangedMessage);

	}

	protected virtual async void OnPropertyChangedMessage(PropertyChangedMessage obj)
	{

	}

	public abstract
		(List<NumberDistance2>, List<NumberDistance2>)
		GetClosestItems(EditorItemViewModel targetItemVM, PortableRect itemRect, PortableRect targetRectBezel, ResizeEdge resizeEdge);

	public abstract
		(NumberDistance2, NumberDistance2)
		GetClosestItemsToPoint(EditorItemViewModel targetItemVM, PortablePoint targetPoint, PortablePoint targetPointWithBezel, PortableRect targetRect, ResizeEdge resizeEdge);


	public abstract bool SnapEnabled { get; }
	public DeviceConfiguration Configuration { get; private set; }

	/// <summary>
	/// Throws if Configuration is still null, i.e. before GenerateSnapLines has run.
	/// </summary>
	protected Model.Canvas CurrentCanvas => Configuration.Canvases[Configuration.SelectionState.SelectedVideoWallIndex];

	public List<T> XSnapItems { get; protected set; }

	public List<T> YSnapItems { get; protected set; }

	public virtual void GenerateSnapLines(DeviceConfiguration configuration)
	{
		Configuration = configuration;
	}

	protected async Task UpdateSnapLinesThrottled(PropertyChangedMessage obj)
	{
		// we are getting a snap line update during suspended updates
		// Ignore them
		if (IsUpdatingSuspended)
			return;



		// technically we should only be dealing with DeviceModels
		// none other So this for a 'filter' for now
		if (obj.Sender is not DeviceModel item)
			return;

		if (item.IsClosing || item.IsClosed)
			return;

		try
		{
			string eventKey = item.FullName;
			// Example: three changes for one device inside the window. The first call adds an
			// entry and awaits; the second and third only poke that debouncer, overwrite
			// PropertyValue and return, so the update runs once.
			if (_debouncers.TryGetValue(eventKey, out var eventData))
			{
				// repeat for existing events
				eventData.Debouncer.Poke();
				eventData.PropertyValue = obj.NewValue;
			}
			else
			{
				// new event
				var newData = new PropertyData(eventKey, obj.NewValue);
				// The later update uses this first message's Sender, not the stored PropertyValue.
				_debouncers.Add(eventKey, newData);

				// Keep checking the debouncer for about 200 ms and handle once it's done
				await newData.Debouncer.WaitAsync();

				// once the event is debounced; remove it
				_debouncers.Remove(eventKey);

				// Just incase it's getting as closed...
				if (item.IsClosing || item.IsClosed)
				{
					// The device may have started closing during the wait, so it is checked again.
					MvvmCross.MvxOldLog.TaggedTrace(sTag, $"{item?.GetHashCode()}: Close values {item.IsClosing} {item.IsClosed})");
					return;
				}


				MvvmCross.MvxOldLog.TaggedTrace(sTag, $"{item?.GetHashCode()}:  UpdateSnapLinesThrottled({item})");
				OnUpdateSnapLinesForItem(obj.Sender);


				if (DebugHelper.Options.ShowSnapLines)
					_messenger?.Publish(new SnapLineUpdatedMessage(this));
			}

		}
		catch (Exception ex)
		{
			// Failures from the wait or the subclass update are only logged, never rethrown to the
			// async caller.
			MvvmCross.MvxOldLog.TaggedTrace(sTag, $"{obj.Sender?.GetHashCode()}: UpdateSnapLinesThrottled({obj.Sender}) {ex.Message}");
		}

	}


	protected virtual void OnUpdateSnapLinesForItem(object obj)
	{

	}

	#region IDisposable
	public void Dispose()
	{
		// Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
	}

	protected virtual void Dispose(bool disposing)
	{
		// Makes repeat Dispose calls no-ops.
		if (!_disposed)
		{
			if (disposing)
				OnDisposeManaged();

			OnDisposeUnmanaged();
			_disposed = true;
		}
	}

	protected virtual void OnDisposeUnmanaged()
	{

	}

	protected virtual void OnDisposeManaged()
	{

		_messenger?.Unsubscribe<PropertyChangedMessage>(_propertyChangedMessageToken);

	}

	public bool IsUpdatingSuspended { get; private set; }
	#endregion

	public void SuspendUpdates() => IsUpdatingSuspended = true;

	/// <summary>
	/// Each item is refreshed while the flag is still set, so changes that reach
	/// UpdateSnapLinesThrottled during this loop are ignored; the flag clears only afterwards.
	/// </summary>
	public void ResumeUpdates(IEnumerable<IPlaceableItem> placeableItems)
	{
		foreach (var item in placeableItems)
			OnUpdateSnapLinesForItem(item);

		IsUpdatingSuspended = false;
	}

	/// <summary>
	/// Hold info about current properties
	/// </summary>
	private class PropertyData
	{
		public string PropertyKey { get; }
		public object? PropertyValue { get; set; }
		public AsyncKeepAlive Debouncer { get; }

		public PropertyData(string propertyKey, object? propertyValue)
		{
			PropertyKey = propertyKey;
			PropertyValue = propertyValue;
			// Each pending device gets its own debouncer with a value of 200, matching the roughly
			// 200 ms wait noted above.
			Debouncer = new AsyncKeepAlive(200);
		}
	}
}
