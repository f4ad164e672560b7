/*
 * Base for one front-panel mapping mode. Create stores the configuration and its front panel, and
 * the rule, revert and save hooks do nothing unless a subclass overrides them. By default a mode
 * reports no error.
 */
#nullable enable
using MvvmCross.Commands;

using Panther.Core.Devices;
using Panther.Core.Model;
using Panther.Core.Model.FrontPanels;


namespace Panther.Core.ViewModels.Settings.FrontPanels
{
    public abstract class MappingModeViewModelBase : BaseViewModel
    {
        public DeviceConfiguration? Configuration
        {
            get;
            set;
        }

        public FrontPanel? FrontPanel
        {
            get;
            set;
        }

        public virtual bool HasError => false;

        public virtual void Create(DeviceConfiguration configuration)
        {
            Configuration = configuration;
            FrontPanel = configuration.FrontPanel;
        }

        public virtual void ApplyRules() { }
        public virtual void Revert() { }
        public virtual void Save() { }
    }
}
