/*
 * Base for label view models. It wraps a Label model assigned by Create, forwards the label's name
 * and size with change notifications, and offers commands that place, edit and delete the label.
 * Subclasses supply the label type, default name, icon and content limits, and extend CreateLabel
 * to configure the canvas window. Most members read Label, so Create has to run first. Deletion
 * goes through LabelManagerProvider, and in-use status comes from the configuration's windows.
 */
using System.Collections.Generic;
using System.Linq;
using MvvmCross.IoC;
using Panther.Core.Devices;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.Core.ViewModels
{
    public abstract class LabelViewModel : BaseViewModel
    {
        /// <summary>
        /// Zoom is rounded to six decimals before it is stored, so tiny floating-point differences
        /// are dropped.
        /// </summary>
        private double _zoom = 1.0;
        private bool _showConfirmDelete;

        [MvxInject]
        public ILabelManagerProvider LabelManagerProvider { get; set; }

        public virtual string IconString => string.Empty;
        public virtual string ToolTip => string.Empty;
        public virtual LabelType LabelType => LabelType.NotSet;
        public virtual string LabelText { get; set; }
        public virtual double MaxContentWidth => 64;
        public virtual double MaxContentHeight => 64;
        public virtual double MinContentWidth => 64;
        public virtual double MinContentHeight => 64;
        public virtual bool CanAutoSize => false;
        public string CalculatedLabelName { get; protected set; }
        public virtual bool Is4KLabel => false;
        public bool IsEditing { get; private set; }
        public Label Label { get; private set; }
        protected abstract string DefaultLabelName { get; }
        /// <summary>
        /// Selects windows whose Input equals this label. The query is re-run on each access, so
        /// IsInUse and InUseByAliases follow the current configuration.
        /// </summary>
        private IEnumerable<Window> InUseByWindows => ConfigurationService.Configuration.Windows.Where(w => w.Input == Label);
        public bool IsInUse => InUseByWindows.Any();
        public string InUseByAliases => string.Join(", ", InUseByWindows.Select(c => c.Alias));

        public void Create(Label label, bool isEditing)
        {
            // The label is stamped with the subclass's type before OnCreate, so it already carries
            // that type when handed to NextLabelNumberByLabelType.
            Label = label;
            Label.LabelType = LabelType;
            IsEditing = isEditing;
            OnCreate();
        }

        protected virtual void OnCreate()
        {
            if (!IsEditing)
            {
                // Only new labels get a generated name: if the provider returns 3, a text label
                // becomes "TextLabel3".
                var n = LabelManagerProvider.NextLabelNumberByLabelType(Label);
                CalculatedLabelName = DefaultLabelName + n;
            }
        }

        public double Zoom
        {
            get => _zoom;
            set => SetProperty(ref _zoom, System.Math.Round(value, 6));
        }

        public string Name
        {
            get => Label.Name;
            set
            {
                Label.Name = value;
                RaisePropertyChanged(nameof(Name));
            }
        }

        public virtual double Width
        {
            get => Label.Width;
            set
            {
                Label.Width = value;
                RaisePropertyChanged(nameof(Width));
            }
        }

        public virtual double Height
        {
            get => Label.Height;
            set
            {
                Label.Height = value;
                RaisePropertyChanged(nameof(Height));
            }
        }

        public bool ShowConfirmDelete
        {
            get => _showConfirmDelete;
            set => SetProperty(ref _showConfirmDelete, value);
        }

        public virtual void CreateLabel(Window window, int canvasPointX, int canvasPointY)
        {
            // Turns the window into a label window at the drop point and makes this label its
            // input.
            window.Type = WindowType.Label;
            window.InitialDropPoint = new PortablePoint(canvasPointX, canvasPointY);
            Label.LabelType = LabelType;
            if (Label is not null)
            {
                window.Input = Label;
            }
        }

        public virtual void ApplyCrop(Window window)
        {
        }

        [WCCommand]
        public void AddLabelToCanvas(object location)
        {
            OnAddLabelToCanvas(location);
        }

        protected virtual void OnAddLabelToCanvas(object location)
        {
            // A location that is not a PortablePoint is passed on as null, and nothing is
            // published when Messenger is null.
            Messenger?.Publish(new LabelAddToCanvasMessage(this, this, location as PortablePoint, false), false);
        }

        [WCCommand]
        public async void EditLabel()
        {
            try
            {
                // IsEditing stays true while the dialog is open, and the finally block resets it
                // even if the dialog throws.
                IsEditing = true;
                var aeltdvm = ObjectCreator.CreateAndStart<AddEditLabelTemplateDialogViewModel>((Label, true, false));
                var result = await InteractionService.ShowContentDialogAsync(aeltdvm);
                // Name is refreshed only after an affirmative close with no apply errors. The
                // dialog was given the Label itself.
                if (result == MessageDialogButtons.Affirmative && !aeltdvm.HasApplyErrors)
                {
                    RaisePropertyChanged(nameof(Name));
                }
            }
            finally
            {
                IsEditing = false;
            }
        }

        [WCCommand]
        public async void ShowDeleteLabel()
        {
            // First step of a two-step delete: the view shows a confirmation that
            // CancelDeleteLabel hides and DeleteLabel acts on.
            ShowConfirmDelete = true;
        }

        [WCCommand]
        public async void CancelDeleteLabel()
        {
            ShowConfirmDelete = false;
        }

        [WCCommand]
        public async void DeleteLabel()
        {
            // The confirmation is hidden before the awaited delete. A false result from the
            // provider shows a dismiss-only dialog naming the label.
            ShowConfirmDelete = false;
            var isInUse = IsInUse;
            var usingWindows = InUseByWindows.ToList();
            var result = await LabelManagerProvider.DeleteLabel(Label);
            if (!result)
            {
                await InteractionService.ShowContentDialogAsync(
                            "Delete label failed",
                            $"Failed to delete label [{Label.Name}].\n\n" +
                            $"The Console will show any errors reported by the device.\n\n" +
                            $"If the problem persists, please contect support.",
                            MessageDialogOptions.Affirmative,
                            new DialogSettings() { AffirmativeButtonText = "Dismiss" });
            }
        }
    }
}
