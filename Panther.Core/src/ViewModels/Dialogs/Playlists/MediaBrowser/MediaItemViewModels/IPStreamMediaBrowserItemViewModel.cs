/*
 * Wraps a saved IP stream in the media browser and gives it edit and remove commands. Each command
 * shows a dialog, and only an affirmative answer goes further. Editing writes the dialog's values
 * back to the item and publishes IPStreamEditMessage. Removing only publishes
 * IPStreamRemoveMessage and deletes nothing itself. Exceptions in either command are caught and
 * logged under the "IPS" tag.
 */
using MvvmCross;
using Panther.Core.Model.Playlists.MediaBrowser;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;

namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels;

public class IPStreamMediaBrowserItemViewModel : MediaBrowserItemViewModelBase<IPStreamItem>
{
	#region Properties

	public override GroupNamesEnum Group => GroupNamesEnum.Saved;
	public override string GroupName => GroupDisplayNames.SavedGroupName;

	#endregion

	#region Commands

	[WCCommand]
	public async Task EditItem()
	{
		try
		{
			// The dialog starts from the item's current values, and nothing is written back unless
			// the answer is affirmative.
			var vm = ObjectCreator.CreateAndStart<AddEditIPStreamDialogViewModel>(new { editing = true });
			vm.Name = Item.Name;
			vm.URL = Item.URL.ToString();
			vm.ItemMode = Item.EncryptionMode;
			vm.ItemKey = Item.Key;

			await InteractionService.ShowContentDialogAsync(vm);

			if (vm.Result == MessageDialogButtons.Affirmative)
			{
				Item.Name = vm.Name;
				// Uri parsing throws on a malformed URL string, and the catch below logs that
				// exception.
				Item.URL = new Uri(vm.URL);
				Item.EncryptionMode = vm.ItemMode;
				Item.Key = vm.ItemKey;
				Item.ForceHasChanges();

				Messenger.Publish(new IPStreamEditMessage(this, Item));
			}
		}
		catch (Exception e)
		{
			MvxOldLog.TaggedError("IPS", $" {this}.EditItem: {Item.Name} {Item.URL} {e.Message}");
		}
	}

	[WCCommand]
	public async Task RemoveItem()
	{
		try
		{
			// Usage is reported once when the prompt opens and again for the chosen outcome.
			UsageReporting.ReportUsage("IPStreamMediaBrowser_RemoveItem", $"{Item.Name} {Item.URL}");

			var result = await InteractionService.ShowContentDialogAsync("Remove IP Stream", $"Name: {Item.Name}\n\nURL: {Item.URL}\n\nDo you want to remove the IP Stream from the stored list?", MessageDialogOptions.DestructiveAffirmativeAndNegative,
				new DialogSettings { AffirmativeButtonText = "Remove" });

			if (result == MessageDialogButtons.Affirmative)
			{
				UsageReporting.ReportUsage("IPStreamMediaBrowser_RemoveItem_Remove", $"{Item.Name} {Item.URL}");
				Messenger.Publish(new IPStreamRemoveMessage(this, Item));
			}
			else
			{
				UsageReporting.ReportUsage("IPStreamMediaBrowser_RemoveItem_Cancel", $"{Item.Name} {Item.URL}");
			}
		}
		catch (Exception e)
		{
			MvxOldLog.TaggedError("IPS", $" {this}.RemoveItem: {Item.Name} {Item.URL} {e.Message}");
		}
	}

	#endregion
}
