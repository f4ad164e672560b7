using Panther.Core.Devices;
using Panther.Core.Devices.CustomTypeConverters;

namespace Panther.Core.Model.FrontPanels
{
    /// <summary>
    /// Front panel settings. None of the setters track undo, so edits persist but cannot be undone.
    /// </summary>
    public class FrontPanel : DeviceModel
    {     
        /// <summary>
        /// FrontPanel: Make the object persist, but don't allow undo/redo
        /// </summary>
        public FrontPanel()
        {
            this.SetValue<Lock>(Lock.Off, nameof(Lock));

            this.SetValue<Logo>(Logo.On, nameof(Logo));
            this.SetValue<int>(100, nameof(Brightness));                       
        }

        /// <summary>
        /// Called immediately after the create method to inialize
        /// the button collection
        /// </summary>
        public void Create(DeviceConfiguration configuration)
        {
            Configuration = configuration;  
            // Buttons stays null until Create runs. The collection starts empty, built with a null
            // init object.
            Buttons = Configuration.ModelBuilder.Create<ObservableNotifiableCollection<FrontPanelButton>>(null);
        }

        /// <summary>
        /// close any stuff we dont need
        /// </summary>
        protected override void OnClosed()
        {
            
            // Assumes Create has run; otherwise Buttons is null here. The collection is cleared
            // before the reference is dropped.
            Buttons.Clear();
            Buttons = null;
            base.OnClosed();
        }

        /// <summary>
        /// This is the same thing as the models name.
        /// </summary>
        public override string FullName { get => "FrontPanel"; set => base.FullName = value; }

        /// <summary>
        /// FrontPanel: Controls whether the controls are locked on the front panel.
        /// </summary>
        public Lock Lock
        {
            get { return GetValue<Lock>(nameof(Lock)); }
            set { SetValueNoTrackUndo(value, nameof(Lock)); }
        }

        /// <summary>
        /// FrontPanel: Controls whether the logo is on or off.
        /// </summary>
        public Logo Logo
        {
            get { return GetValue<Logo>(nameof(Logo)); }
            set { SetValueNoTrackUndo(value, nameof(Logo)); }
        }

        /// <summary>
        /// FrontPanel: Controls the brightness of the buttons on the front panel.
        /// </summary>
        public virtual int Brightness
        {
            get { return GetValue<int>(nameof(Brightness)); }
            set { SetValueNoTrackUndo(value, nameof(Brightness)); }
        }

        public ObservableNotifiableCollection<FrontPanelButton> Buttons { get; private set; }
    }
}
