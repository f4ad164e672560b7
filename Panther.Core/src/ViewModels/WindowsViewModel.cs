/*
 * Presents one canvas's window list as a tree node for the wall editor. Canvas and Parent must be
 * set before Start. Start wraps Canvas.WindowList in a synchronised collection of editor items,
 * using the label factory for label windows and a generic item otherwise, and positions each new
 * item. AllVisible and AllLocked summarise the items, and their notifications are raised again on
 * collection changes and on messenger property messages from windows on this canvas. WindowDropped
 * reorders the underlying window list, which the wrapped collection presumably mirrors.
 */
using System.Collections;
using System.Linq;
using System.Collections.Specialized;
using System.Collections.Generic;

using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;
using Panther.Core.MVVM;
using Panther.Core.Extensions;
using Panther.Core.Providers;
using Panther.Core.Model.DragAndDrop;
using System;

namespace Panther.Core.ViewModels
{
	public class WindowsViewModel : BasePageViewModel, IHierarchicalItem
	{
		readonly LabelEditorItemFactory _labelEditorItemFactory = new LabelEditorItemFactory();

		ObservableViewModelCollection<WindowEditorItemViewModel, Window> _sources;

		// Subscription tokens
		private MvxSubscriptionToken _propertyChangedMessageToken;

		#region IHierarchicalItem

		/// <summary>
		/// Stored on the Canvas, so the expanded state is shared with any other view of the same
		/// canvas.
		/// </summary>
		public bool IsExpanded
		{
			get => Canvas.IsWindowsExpanded;
			set => Canvas.IsWindowsExpanded = value;
		}

		public IEnumerable Children => Sources;
		public Canvas Canvas { get; set; }
		public VideoWallViewModel Parent { get; set; }

		#endregion


		#region Constructor

		public WindowsViewModel()
		{
		}

		#endregion

		#region Properties

		public ObservableViewModelCollection<WindowEditorItemViewModel, Window> Sources
		{
			get => _sources;
			set
			{
				_sources = value;
				RaisePropertyChanged(nameof(Sources));
			}
		}

		public bool AllVisible
		{
			// An empty list reports false, and so does any hidden window. AllLocked follows the
			// same rule for locking.
			get => Sources.Any() && Sources.All(item => item.IsVisible);
			set
			{
				UsageReporting.ReportUsage("VideoWall_WindowsViewModel_AllVisible", $"{Canvas.Number} {value}");

				// Sets every item and reports the canvas number and the value.
				Sources.ForEach(i => i.IsVisible = value);
				RaisePropertyChanged(nameof(AllVisible));
			}
		}

		public bool AllLocked
		{
			get => Sources.Any() && Sources.All(item => item.IsLocked);
			set
			{
				UsageReporting.ReportUsage("VideoWall_WindowsViewModel_AllLocked", $"{Canvas.Number} {value}");

				Sources.ForEach(i => i.IsLocked = value);
				RaisePropertyChanged(nameof(AllLocked));
			}
		}

		#endregion

		#region ViewModel methods

		public override void Start()
		{
			Sources = new ObservableViewModelCollection<WindowEditorItemViewModel, Window>(Canvas.WindowList, w =>
			{
				var vm = (w.Type == WindowType.Label) ?
					_labelEditorItemFactory.Create(w, Parent) :
					ObjectCreator.CreateAndStart<WindowEditorItemViewModel>((w, Parent));

				vm.SetInitialPosition();

				return vm;
			});

			_propertyChangedMessageToken = Messenger.SubscribeOnMainThread<PropertyChangedMessage>(DoPropertyChangedMessage);
			Sources.CollectionChanged += Sources_CollectionChanged;
		}

		private void DoPropertyChangedMessage(PropertyChangedMessage obj)
		{
			// Messages from senders that are not windows on this canvas are ignored.
			if ((obj.Sender as Window)?.Canvas != Canvas)
			{
				return;
			}

			switch (obj.PropertyName)
			{
				case nameof(Window.IsLocked):
					RaisePropertyChanged(nameof(AllLocked));
					break;

				case nameof(Window.IsVisible):
					RaisePropertyChanged(nameof(AllVisible));
					break;

				case nameof(Canvas.IsWindowsExpanded):
					RaisePropertyChanged(nameof(IsExpanded));
					break;
			}
		}

		private void Sources_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			RaisePropertyChanged(nameof(AllLocked));
			RaisePropertyChanged(nameof(AllVisible));
		}

		protected override void OnDisposeManaged()
		{
			// The message subscription and handler are removed before the items and the collection
			// are disposed.
			Messenger.UnsubscribeGuarded(ref _propertyChangedMessageToken);
			Sources.CollectionChanged -= Sources_CollectionChanged;

			Sources.ForEach(s => s.Dispose());
			Sources.Dispose();
			Sources = null;
		}

		public void RefreshWindowsIsEnabled()
		{
			foreach (var s in Sources)
				s.RefreshIsEnabled();
		}

		[WCCommand(nameof(WindowDropped), null)]
		public void WindowDropped(TreeViewDropInfo dropInfo)
		{
			WindowEditorItemViewModel source = dropInfo.Source as WindowEditorItemViewModel;
			WindowEditorItemViewModel target = dropInfo.Target as WindowEditorItemViewModel;

			var windowCollection = target.ItemT.Canvas.WindowList;

			// get the indices
			int currentIndex = windowCollection.IndexOf(source.ItemT);
			int newIndex = windowCollection.IndexOf(target.ItemT);

			// Gives up if either window is not in the target's canvas list.
			if (currentIndex == -1 || newIndex == -1)
			{
				return;
			}

			// if we are inserting after then we need to add 1. If we are inserting before
			// we also need to account for the current index being removed
			newIndex = (dropInfo.InsertBefore) ? newIndex : newIndex + 1;
			if (currentIndex < newIndex)
			{
				newIndex--;
			}

			//sanity check
			if (newIndex >= windowCollection.Count)
			{
				// Caps the result at the last valid index.
				newIndex = windowCollection.Count - 1;
			}

			//update the collection
			windowCollection.Move(currentIndex, newIndex);

			// Runs after every successful move, so it sees the final order of the list.
			windowCollection.MakeZordersConsecutive();
		}

		#endregion
	}
}
