/*
 * Presents one Edid model in a list of EDIDs and offers a command to remove it. Create must set
 * Edid before any display property is read, because the property starts out null. Start subscribes
 * to the device context's changes and refreshes every binding on each one, which keeps
 * CanRemoveEdid current; OnDisposeManaged unsubscribes. Removal is confirmed in a dialog and then
 * requested by publishing an EdidRemoveMessage that carries this view model.
 */
using System.ComponentModel;

using Panther.Core.Model;
using Panther.Core.Resources;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.Core.ViewModels
{
  public class EdidViewModel : BaseViewModel
  {
    public void Create(Edid edid)
    {
      this.Edid = edid;
    }

    public override void Start()
    {
      base.Start();
      DeviceManagerService!.DeviceContext.PropertyChanged += DeviceContext_PropertyChanged;
    }

    private void DeviceContext_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
      // Any property change of the device context triggers a refresh of every property, whichever
      // property changed.
      RaiseAllPropertiesChanged();
    }

    public Edid Edid { get; set; } = null!;

    /// <summary>
    /// Name
    /// </summary>
    public string Name
    {
      get
      {
        // A null or empty name shows as "[no name]".
        if (!string.IsNullOrEmpty(Edid.Name))
          return Edid.Name;
        return "[no name]";
      }
    }

    /// <summary>
    /// TooltipName
    /// </summary>
    public string TooltipName
    {
      // Example: with no name and file name "a", this returns "[no name] [a]".
      get { return Name + " [" + EdidFileName + "]"; }
    }

    /// <summary>
    /// EdidFileName
    /// </summary>
    public string EdidFileName
    {
      get { return Edid.EdidFileName; }
    }

    public bool CanRemoveEdid => DeviceManagerService!.DeviceContext.State.CanManageEdids;

    /// <summary>
    /// Asks for confirmation and requests removal of the EDID.
    /// </summary>
    /// <returns></returns>
    [WCCommand(nameof(RemoveEdidAction), nameof(CanRemoveEdid))]
    public async Task RemoveEdidAction()
    {
      UsageReporting!.ReportUsage("EdidSettings_EdidRemove", $"{Name} {EdidFileName}");
      DialogSettings settings = new();
      settings.AffirmativeButtonText = "Yes, remove EDID";
      if (await InteractionService!.ShowContentDialogAsync(LocalStrings.Edid_Remove_Warning_Header, string.Format(LocalStrings.Edid_Remove_Warning, Name, Edid.EdidFileNameWithExtension), MessageDialogOptions.DestructiveAffirmativeAndNegative, settings) == MessageDialogButtons.Affirmative)
      {
        UsageReporting!.ReportUsage("EdidSettings_EdidRemove_Remove", $"{Name} {EdidFileName}");
        // This view model does not remove the EDID itself; whoever handles the message does.
        Messenger!.Publish(new EdidRemoveMessage(this));
      }
      else
      {
        UsageReporting!.ReportUsage("EdidSettings_EdidRemove_Cancel", $"{Name} {EdidFileName}");
      }
    }

    protected override void OnDisposeManaged()
    {
      base.OnDisposeManaged();

      // Unsubscribing lets the device context drop its reference to this view model.
      DeviceManagerService!.DeviceContext.PropertyChanged -= DeviceContext_PropertyChanged;
    }
  }
}
