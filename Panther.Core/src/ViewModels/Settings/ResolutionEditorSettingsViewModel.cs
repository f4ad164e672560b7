/*
 * Settings page that hosts the resolutions editor. Start runs the base start first, then creates
 * and starts a ResolutionsPageViewModel with AutoSave set to true and exposes it as ViewModel.
 */
using Panther.Core;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.MVVM;
using MvvmCross.Commands;
using Panther.Core.Services;

namespace Panther.Core.ViewModels.Settings
{
    public class ResolutionEditorSettingsViewModel : BaseSettingsPageViewModel
    {
        public ResolutionsPageViewModel ViewModel { get; set; }

        public override void Start()
        {
            base.Start();
            ViewModel = ObjectCreator.CreateAndStart<ResolutionsPageViewModel>(new { AutoSave = true });
        }
    }
}
