/*
 * A generic base for media provider view models. Create stores the typed provider, and the
 * interface also exposes it as a ContentProviderBase. The public navigation methods only forward
 * to virtual hooks, so subclasses override the On methods rather than the entry points.
 */
using System.Threading.Tasks;
using Panther.Core.Devices.Playlists.ContentProviders;
using MvvmCross.Views;

namespace Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels
{
	public class MediaProviderViewModelBase<T> : BaseViewModel, IMediaProviderViewModel where T : ContentProviderBase
	{
		public T Provider { get; private set; }

		MediaProviderListBoxLayout _Layout;
		public MediaProviderListBoxLayout Layout
		{
			get { return _Layout; }
			set
			{
				_Layout = value;
				RaisePropertyChanged(() => Layout);
			}
		}

        ContentProviderBase IMediaProviderViewModel.Provider => Provider;

        public virtual void Create(T provider)
		{
			Provider = provider;
		}

		public Task CanNavigateFromAsync()
		{
			return OnCanNavigateFromAsync();
		}

		protected virtual Task OnCanNavigateFromAsync()
		{
			// The default hook returns a task that has already completed, so leaving the view is
			// not held up unless a subclass overrides this.
			return Task.FromResult((object)null);
		}

		public void NavigatingFrom()
		{
			OnNavigatingFrom();
		}

		public virtual void OnNavigatingFrom()
		{
		}

		public void NavigatingTo()
		{
			OnNavigatingTo();
		}
		public virtual void OnNavigatingTo()
		{
		}
	}
}
