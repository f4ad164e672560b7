using Panther.Core.Devices;
using Panther.Core.Devices.CustomTypeConverters;

namespace Panther.Core.Model.FrontPanels
{
    /// <summary>
    /// One front panel button, named through NameFormat; for example, Number 3 gives
    /// "FrontPanel.Buttons.Button3". None of its setters track undo.
    /// </summary>
    public class FrontPanelButton : DeviceModel
    {
        /// <summary>
        /// FormatString for the front panel buttons. 
        /// </summary>
        public static readonly string NameFormat = "FrontPanel.Buttons.Button{0}";

        /// <summary>
        /// Make the object persist, but don't allow undo/redo
        /// </summary>
        public FrontPanelButton()
        {
            this.SetValue<int>(0, nameof(Preset));
            // The default input is the no-input connector. Preset defaults to 0, and Window gets
            // no default here.
            this.SetValue<NoInputConnector>(InputConnector.NoInputConnector, nameof(Input));
        }

        /// <summary>
        /// formats the full name using the <see cref="NameFormat">NameFormat</see>
        /// </summary>
        public override string FullName { get => string.Format(NameFormat, Number); }

        /// <summary>
        /// FrontPanelButton: Identifies the front panel button in question. 
        /// </summary>
        [DoNotResetProperty]
        [SerializationOrder(1)]
        public int Number
        {
            get { return GetValue<int>(nameof(Number)); }
            // FullName is built from Number, but this setter raises no FullName change.
            set { SetValueNoTrackUndo(value, nameof(Number)); }
        }

        /// <summary>
        /// FrontPanelButton: The preset associated with the front panel button. 
        /// </summary>
        public int Preset
        {
            get { return GetValue<int>(nameof(Preset)); }
            set { SetValueNoTrackUndo(value, nameof(Preset)); }
        }

        /// <summary>
        /// FrontPanelButton: Controls the input associated with the button. 
        /// </summary>
        [PropertyTypeConverter(typeof(ReferencedInputTypeConverter))]
        public VideoInputConnector Input
        {
            // The input is serialized as a reference through the converter.
            get { return GetValue<VideoInputConnector>(nameof(Input)); }
            set { SetValueNoTrackUndo(value, nameof(Input)); }
        }

        /// <summary>
        /// FrontPanelButton: The window associated with the front panel button. 
        /// </summary>
        public int Window
        {
            get { return GetValue<int>(nameof(Window)); }
            set { SetValueNoTrackUndo(value, nameof(Window)); }
        }
    }
}
