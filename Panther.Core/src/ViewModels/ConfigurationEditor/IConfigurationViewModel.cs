/*
 * View model contract for a configuration built from slots, main board and CPU: it loads and
 * generates product codes, applies rules, computes required power in watts, and tracks redundant
 * power supply, filter and 700W options.
 */
using System.Collections.ObjectModel;

using Panther.Core.Configurations;

namespace Panther.Core.ViewModels.ConfigurationEditor
{
    public interface IConfigurationViewModel
    {
        string Name { get; }

        void ApplyRules();

        void GenerateProductCode();

        void GeneratePowerUsageWatts();

        /// <summary>
        /// Loading reports success as a bool; the three TryLoad methods do the same for slot, main
        /// board and CPU codes.
        /// </summary>
        bool LoadProductCode(string productCode);

        bool TryLoadSlotsFromProductCode(string slotCodes);

        bool TryLoadMainBoardFromProductCode(string mainBoardCode);

        bool TryLoadCPUFromProductCode(string cpuCode);

        string GenerateSlotProductCodes();
        
        string GenerateMainBoardCode();

        string? ProductCode { get; set; }

        bool HasRedundantPSU { get; set; }
        
        bool HasFilterAssembly { get; set; }

        bool Is700WPsuEnforced { get; set; }

        int RequiredPowerWatts { get; }

        IConfiguration? Configuration { get; set; }

        ObservableCollection<SlotViewModel> SlotViewModels { get; set; }

        void Accepted();
    }
}
