using Panther.Core.MVVM;
using Panther.Core.ViewModels.Equipment;

namespace Panther.Core.Model.Equipment
{
    /// <summary>
    /// A display (monitor or projector) of the equipment inventory that outputs are assigned to
    /// by name: how it is connected, its colour range and sampling and its resolution.
    /// </summary>
    public class EquipmentDisplay : MvxModel
    {
        private Resolution _selectedResolution;

        public EquipmentDisplay()
        {
            RaiseEvents = false;
            DeviceName = string.Empty;
            IsNewEquipment = true;
            VideoInterface = VideoInterface.HDMI;
            ColourRange = ColourScale.SDR_YCCL_709;
            ColourSampling = ColourSampling.s422_10;
            RaiseEvents = true;
        }

        /// <summary>
        /// The name outputs refer to it by; it must not be empty.
        /// </summary>
        public string DeviceName
        {
            get => GetValue<string>(nameof(DeviceName));
            set
            {
                SetValue(value, nameof(DeviceName), trackUndo: false);
                if (string.IsNullOrWhiteSpace(value))
                    AddError("A name is required.", nameof(DeviceName));
                else
                    RemoveError(nameof(DeviceName));
            }
        }

        /// <summary>
        /// The name before an edit, to find the outputs that used it.
        /// </summary>
        public string PreviousEquipmentName { get; set; }

        public bool IsNewEquipment { get; set; }

        public VideoInterface VideoInterface
        {
            get => GetValue<VideoInterface>(nameof(VideoInterface));
            set => SetValue(value, nameof(VideoInterface), trackUndo: false);
        }

        public ColourScale ColourRange
        {
            get => GetValue<ColourScale>(nameof(ColourRange));
            set => SetValue(value, nameof(ColourRange), trackUndo: false);
        }

        public ColourSampling ColourSampling
        {
            get => GetValue<ColourSampling>(nameof(ColourSampling));
            set => SetValue(value, nameof(ColourSampling), trackUndo: false);
        }

        /// <summary>
        /// The resolution's name; outputs given this display take the resolution of that name.
        /// </summary>
        public string Resolution
        {
            get => GetValue<string>(nameof(Resolution));
            set => SetValue(value, nameof(Resolution), trackUndo: false);
        }

        /// <summary>
        /// Picks the resolution by object; only its name is kept.
        /// </summary>
        public Resolution SelectedResolution
        {
            get => _selectedResolution;
            set
            {
                _selectedResolution = value;
                Resolution = value?.Name;
            }
        }

        /// <summary>
        /// A separate copy to edit, so cancelling leaves this one as it was.
        /// </summary>
        public EquipmentDisplay Clone() => new EquipmentDisplay
        {
            DeviceName = DeviceName,
            PreviousEquipmentName = PreviousEquipmentName,
            IsNewEquipment = IsNewEquipment,
            VideoInterface = VideoInterface,
            ColourRange = ColourRange,
            ColourSampling = ColourSampling,
            Resolution = Resolution
        };
    }
}
