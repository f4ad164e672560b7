using System.Windows;
using MvvmCross.Plugin.Messenger;

namespace Panther.WPF.Services;

/// <summary>
/// The application's clipboard on the Windows clipboard: text set goes there as well, and text from other programs
/// is read from there. Only these two methods touch WPF.
/// </summary>
public class WpfClipboardService : Core.Services.ClipboardService
{
    public WpfClipboardService(IMvxMessenger messenger) : base(messenger)
    {
    }

    public override void SetText(string value)
    {
        base.SetText(value);
        Clipboard.SetText(value ?? "");
    }

    public override string GetExternalText()
    {
        return Clipboard.GetText();
    }
}
