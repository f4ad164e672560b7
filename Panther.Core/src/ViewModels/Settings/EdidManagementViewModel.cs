/*
 * Manages the EDID list on the settings page. It mirrors the configuration's EDID resources as
 * EdidViewModel items, removes one when an EdidRemoveMessage arrives, and adds new ones through an
 * install dialog. A removal deletes the file from the device over FTP first, and only after that
 * succeeds does it drop the entry from the configuration and rebuild the list. The message
 * subscription is made in OnNavigatingTo and released in OnNavigatingFrom, so removal requests are
 * handled only while the page is shown. RemoveEdidSucceeded has three states: null hides any
 * result, and true or false reports the last removal.
 */
using FluentFTP.Exceptions;
using MvvmCross;
using MvvmCross.ViewModels;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Settings
{
    public class EdidManagementViewModel : BaseSettingsPageViewModel
    {
		private EdidViewModel _selectedItem = null;
		public EdidViewModel SelectedItem
		{
			get { return _selectedItem; }
			set
			{
				_selectedItem = value;
				RaisePropertyChanged(() => SelectedItem);
			}
		}

		/// <summary>
		/// Reads Edids directly, so the view only sees a new count when RaiseAllPropertiesChanged
		/// runs after the collection is rebuilt.
		/// </summary>
		public int TotalEdids
		{
			get
			{
				return Edids.Count;
			}
		}

		private bool? _removeEdidSucceeded = null;

		public bool? RemoveEdidSucceeded
		{
			get { return _removeEdidSucceeded; }
			set
			{
				_removeEdidSucceeded = value;
				RaisePropertyChanged(() => RemoveEdidSucceeded);
			}
		}

		private string _RemoveEdidFailedMessage = "Failed to remove EDID.";
		public string RemoveEdidFailedMessage
		{
			get { return _RemoveEdidFailedMessage; }
			set
			{
				_RemoveEdidFailedMessage = value;
				RaisePropertyChanged(() => RemoveEdidFailedMessage);
			}
		}

		private MvxSubscriptionToken? _EdidRemoveMessageToken = null;

		protected override void OnNavigatingTo()
		{
			_EdidRemoveMessageToken = Messenger.Subscribe<EdidRemoveMessage>(EdidRemoveRequestedAsync);
			LoadEdids();
			RaiseAllPropertiesChanged();
			base.OnNavigatingTo();
		}

		/// <summary>
		/// Clears the whole list and rebuilds it from the configuration instead of patching it, so
		/// after a removal or an install the view shows exactly what the configuration holds.
		/// </summary>
		private void LoadEdids()
		{
			Edids.Clear();
			foreach (var edidData in ConfigurationService.Configuration.Resources.Edids)
			{
				var edidVM = ObjectCreator.CreateAndStart<EdidViewModel>(edidData);
				Edids.Add(edidVM);
			}
			RaiseAllPropertiesChanged();
		}

		protected override void OnNavigatingFrom()
		{
		 if((Messenger) is { } thisMessenger)
		  thisMessenger.UnsubscribeGuarded(ref _EdidRemoveMessageToken);
		}


		/// <summary>
		/// Because this handler is async void, the messenger cannot observe anything it throws, so
		/// every failure is caught here and turned into RemoveEdidSucceeded and a message.
		/// </summary>
		private async void EdidRemoveRequestedAsync(EdidRemoveMessage obj)
		{
			var edidVm = obj.Sender as EdidViewModel;
			try
			{
				// Reset to null first so the view drops the previous outcome before the new
				// attempt. If the user cancels authentication, it stays null and no outcome is
				// shown.
				RemoveEdidSucceeded = null;
				IFtpClientService ftpService = Mvx.IoCProvider!.Resolve<IFtpClientService>();
				string deviceIP = DeviceManagerService.DeviceContext.Device!.Connection.Name;
				bool success = await ftpService.DeleteFileFromDeviceAsync(deviceIP, edidVm.Edid.EdidFileNameWithExtension, "/media/edids");
				if (success)
				{
					ConfigurationService.Configuration.Resources.Edids.Remove(edidVm.Edid);
					LoadEdids();
					RaiseAllPropertiesChanged();
					RemoveEdidSucceeded = true;
				}
				else
				{
					RemoveEdidFailedMessage = $"Failed to remove the EDID file [{edidVm.Edid.EdidFileNameWithExtension}]";
					RemoveEdidSucceeded = false;
				}
			}
			catch (FtpAuthenticationException)
			{
				RemoveEdidFailedMessage = $"Failed to remove EDID [{edidVm.Edid.EdidFileNameWithExtension}]. Authentication failed.";
				RemoveEdidSucceeded = false;
			}
			catch (FtpAuthenticationCancelledException)
			{
			}
			catch (Exception)
			{
				RemoveEdidFailedMessage = $"Failed to remove EDID [{edidVm.Edid.EdidFileNameWithExtension}]";
				RemoveEdidSucceeded = false;
			}
		}

		[WCCommand("ClearRemoveEdidMessage")]
		public void ClearRemoveEdidMessage()
		{
			RemoveEdidSucceeded = null;
		}

		public bool CanExecuteAddEdid
		{
			get
			{
				return DeviceManagerService.DeviceContext.State.CanManageEdids;
			}
		}

		[WCCommand("AddEdid", nameof(CanExecuteAddEdid))]
		public async Task AddEdid()
		{
			try
			{
				var dialog = ObjectCreator.CreateAndStart<InstallEdidDialogViewModel>();
				var result = await InteractionService.ShowContentDialogAsync(dialog);
				if(result == MessageDialogButtons.Affirmative)
				{
					await UpdateEdidsAsync();
				}
			}
			catch (Exception ex)
			{
				MvvmCross.MvxOldLog.TaggedError("IPS", $" {this}.AddEdid: {ex.Message}");
			}
		}

		/// <summary>
		/// Asks the device state to refresh its EDIDs, then rebuilds the list from the
		/// configuration. AddEdid calls this only when the install dialog returns Affirmative.
		/// </summary>
		private async Task UpdateEdidsAsync()
		{
			await DeviceManagerService.DeviceContext.State.UpdateEdidsAsync();
			LoadEdids();

		}

		public ObservableCollection<EdidViewModel> Edids { get; set; } = new ObservableCollection<EdidViewModel>();
	}
}
