/*
 * Application service for kiosk mode. It replaces opening URLs with a notice, allows closing only
 * after an exit password is checked, reads connection defaults from the kiosk settings, and skips
 * saving or restoring window state.
 */
using MvvmCross;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace Panther.WPF.Services
{
    public class KioskApplicationService : ApplicationService
    {
        public KioskApplicationService() : base()
        {
        }

        public override string Open(string url)
        {
            try
            {
                // Placeholders are still substituted and the resulting URL is returned:
                // {APPVERSION2} and {APPVERSION4} become the ToString(2) and ToString(4) forms of
                // ApplicationVersion.
                url = url.Replace("{APPVERSION2}", ApplicationVersion.ToString(2));
                url = url.Replace("{APPVERSION4}", ApplicationVersion.ToString(4));

                // The notice task is not awaited, so the catch only sees exceptions raised before
                // the dialog call returns.
                InteractionService.ShowContentDialogAsync("Kiosk mode", "Feature disabled in kiosk mode.", MessageDialogOptions.Affirmative,

                    new DialogSettings()
                    {
                        AffirmativeButtonText = "Dismiss"
                    });
            }
            catch
            {
                ;
            }

            return url;
        }

        public override async Task<bool> RequestCloseAsync()
        {
            var aevm = ObjectCreator.CreateAndStart<ApplicationExitDialogViewModel>(null);
            aevm.ShowPassword = true;

            var button = await Mvx.IoCProvider.Resolve<IInteractionService>().ShowContentDialogAsync(aevm);

            // Closing is allowed only when the user confirms and the entered password passes
            // ValidateExitPassword; any other button returns false without checking.
            if (button == MessageDialogButtons.Affirmative)
            {
                if (Mvx.IoCProvider.Resolve<IKioskSerivce>().ValidateExitPassword(aevm.Password))
                {
                    return true;
                }
            }

            return false;
        }

        public override string ConnectToDeviceLastUsername
        {
            get
            {
                // GetProperty yields null for a missing key, so each of these defaults then
                // returns an empty string.
                return MvvmCross.Mvx.IoCProvider.Resolve<IKioskSerivce>().GetProperty("DefaultUsername") ?? "";
            }
        }

        public override string ConnectToDevicePassword
        {
            get
            {
                return MvvmCross.Mvx.IoCProvider.Resolve<IKioskSerivce>().GetProperty("DefaultPassword") ?? "";
            }
        }

        public override string ConnectToLastDevice
        {
            get
            {
                return MvvmCross.Mvx.IoCProvider.Resolve<IKioskSerivce>().GetProperty("DefaultHost") ?? "";
            }
        }

        public override void SaveWindowState()
        {
            return;
        }

        public override void LoadWindowState()
        {
            return;
        }
    }
}
