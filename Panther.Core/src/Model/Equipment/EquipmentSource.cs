using Panther.Core.MVVM;

namespace Panther.Core.Model.Equipment
{
    /// <summary>
    /// A source (a camera, a computer) of the equipment inventory that inputs are assigned to by
    /// name, with the resolution it sends.
    /// </summary>
    public class EquipmentSource : MvxModel
    {
        private Resolution _selectedResolution;

        public EquipmentSource()
        {
            RaiseEvents = false;
            DeviceName = string.Empty;
            IsNewEquipment = true;
            RaiseEvents = true;
        }

        /// <summary>
        /// The name inputs refer to it by; it must not be empty.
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

        public string PreviousEquipmentName { get; set; }

        public bool IsNewEquipment { get; set; }

        /// <summary>
        /// The resolution's name; inputs given this source take the resolution of that name.
        /// </summary>
        public string Resolution
        {
            get => GetValue<string>(nameof(Resolution));
            set => SetValue(value, nameof(Resolution), trackUndo: false);
        }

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
        public EquipmentSource Clone() => new EquipmentSource
        {
            DeviceName = DeviceName,
            PreviousEquipmentName = PreviousEquipmentName,
            IsNewEquipment = IsNewEquipment,
            Resolution = Resolution
        };
    }
}
