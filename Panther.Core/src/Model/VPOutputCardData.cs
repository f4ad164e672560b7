using System.Collections.Generic;
using System.Linq;

namespace Panther.Core.Model
{
    /// <summary>
    /// Card data of the VPS10/VPS7 output cards, which also report how full their video memory is.
    /// </summary>
    public class VPOutputCardData : Carddata
    {
        public VPOutputCardData()
        {
            RaiseEvents = false;
            SetValue(OutputMemoryStatus.OK, nameof(MemoryStatus), Operation.DefaultValue, true, true);
            RaiseEvents = true;
        }

        public OutputMemoryStatus MemoryStatus
        {
            get => (OutputMemoryStatus)GetValue(nameof(MemoryStatus));
            set => SetValueNoTrackUndo(value, nameof(MemoryStatus));
        }

        public override IEnumerable<UpdatePropertyItem> GetUpdatePollingProperties()
            => base.GetUpdatePollingProperties().Append(new UpdatePropertyItem(this, nameof(MemoryStatus)));
    }
}
