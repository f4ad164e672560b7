/*
 * Offers a fixed catalogue of VESA DMT display modes as a selectable list and applies the chosen
 * entry to the timing being edited. The constructor fills an observable collection with eighty
 * hard-coded Resolution entries in ascending DM-code order. It then asks a resolution-manager
 * service, resolved from the MvvmCross IoC container, whether each entry is supported, and
 * preselects the first entry without side effects. Later, assigning SelectedResolution raises a
 * change notification and calls the inherited ApplyTiming, and the OnApplyTiming override passes
 * the selected entry to Resolution.Update. The collection and the current selection are the only
 * state this class adds to its base.
 */
using MvvmCross;
using Panther.Core.Model;
using System.Collections.ObjectModel;

namespace Panther.Core.ViewModels
{
    /// <summary>
    /// Specializes TimingViewModel with a mode list and a current selection; storage of the edited
    /// timing itself is inherited rather than held here.
    /// </summary>
    public class DMTTimingViewModel : TimingViewModel
    {
        /// <summary>
        /// Backing field for SelectedResolution. The constructor writes it directly, so the initial
        /// pick bypasses the setter's notification and its ApplyTiming call.
        /// </summary>
        private Resolution _selectedResolution;

        /// <summary>
        /// Exposes the catalogue for binding. Changes made to the current instance still notify
        /// through ObservableCollection.
        /// </summary>
        public ObservableCollection<Resolution> Resolutions
        {
            get { return _resolutions; }
            // Swapping in a new collection raises no property-change notification, unlike
            // SelectedResolution, so a view bound to the old instance is not told about the
            // replacement.
            set
            {
                _resolutions = value;
            }
        }

        public Resolution SelectedResolution
        {
            get { return _selectedResolution; }
            // Every assignment runs both steps below, even when the same entry or null is
            // assigned.
            set
            {
                _selectedResolution = value;
                // Listeners learn of the new value before ApplyTiming runs, so they can observe
                // the selection change while the edited timing still holds the previous values.
                RaisePropertyChanged(nameof(SelectedResolution));
                // ApplyTiming is inherited. This class's contribution to applying a mode is the
                // OnApplyTiming override at the end of the file.
                ApplyTiming();
            }
        }

        /// <summary>
        /// Initialized at its declaration, so the collection exists before the constructor body
        /// starts adding entries. Field initializers run ahead of both the base constructor call
        /// and the body.
        /// </summary>
        private ObservableCollection<Resolution> _resolutions = new ObservableCollection<Resolution>();

        /// <summary>
        /// The incoming resolution r goes to the base constructor together with the display label
        /// of the standard. The table built below does not depend on r.
        /// </summary>
        public DMTTimingViewModel(Resolution r) : base(r, "DMT 1.0r11 (VESA Display Monitor Timing)")
        {
            // For this standard, only the Name flag is marked as editable.
            EditableProperties = EditableProperty.Name;

            // Each entry is built from a mode name, a decimal clock value, two groups of four
            // integers, two SyncPolarity values, a ScanType, two further integers (1000 and 0 in
            // every row), an aspect-ratio string and the tag "DMT". The name carries the active
            // size, the scan letter, the refresh rate and the DM code, e.g. 640x480p60-DM04.
            // Entries run from DM01 to DM50 in order, so a row's list index equals its DM code
            // minus one: DM04 sits at index 3.
            _resolutions.Add(new Resolution("640x350p85-DM01", 31.5m, 640, 96, 64, 32, 350, 60, 3, 32, SyncPolarity.P, SyncPolarity.N, ScanType.p, 1000, 0, "16:9", "DMT"));
            _resolutions.Add(new Resolution("640x400p85-DM02", 31.5m, 640, 96, 64, 32, 400, 41, 3, 1, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "16:10", "DMT"));
            _resolutions.Add(new Resolution("720x400p85-DM03", 35.5m, 720, 108, 72, 36, 400, 42, 3, 1, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "16:9", "DMT"));
            _resolutions.Add(new Resolution("640x480p60-DM04", 25.175m, 640, 48, 96, 16, 480, 33, 2, 10, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 0, "4:3", "DMT"));
            _resolutions.Add(new Resolution("640x480p72-DM05", 31.5m, 640, 128, 40, 24, 480, 28, 3, 9, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 0, "4:3", "DMT"));
            _resolutions.Add(new Resolution("640x480p75-DM06", 31.5m, 640, 120, 64, 16, 480, 16, 3, 1, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 0, "4:3", "DMT"));
            _resolutions.Add(new Resolution("640x480p85-DM07", 36m, 640, 80, 56, 56, 480, 25, 3, 1, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 0, "4:3", "DMT"));
            _resolutions.Add(new Resolution("800x600p56-DM08", 36m, 800, 128, 72, 24, 600, 22, 2, 1, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 0, "4:3", "DMT"));
            _resolutions.Add(new Resolution("800x600p60-DM09", 40m, 800, 88, 128, 40, 600, 23, 4, 1, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 0, "4:3", "DMT"));
            _resolutions.Add(new Resolution("800x600p72-DM0A", 50m, 800, 64, 120, 56, 600, 23, 6, 37, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 0, "4:3", "DMT"));
            _resolutions.Add(new Resolution("800x600p75-DM0B", 49.5m, 800, 160, 80, 16, 600, 21, 3, 1, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 0, "4:3", "DMT"));
            _resolutions.Add(new Resolution("800x600p85-DM0C", 56.25m, 800, 152, 64, 32, 600, 27, 3, 1, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 0, "4:3", "DMT"));
            // Every row whose name contains RB passes polarity P then N and the same 80, 32, 48
            // triple after the active width, whatever its size.
            _resolutions.Add(new Resolution("800x600p120-RB-DM0D", 73.25m, 800, 80, 32, 48, 600, 29, 4, 3, SyncPolarity.P, SyncPolarity.N, ScanType.p, 1000, 0, "4:3", "DMT"));
            _resolutions.Add(new Resolution("848x480p60-DM0E", 33.75m, 848, 112, 112, 16, 480, 23, 8, 6, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 0, "16:9", "DMT"));
            // This is the only interlaced row: it uses ScanType.i and has 43 in its name. Its last
            // vertical integer is 0, where every progressive row has a positive value.
            _resolutions.Add(new Resolution("1024x768i43-DM0F", 44.9m, 1024, 56, 176, 8, 768, 45, 4, 0, SyncPolarity.P, SyncPolarity.P, ScanType.i, 1000, 0, "4:3", "DMT"));
            _resolutions.Add(new Resolution("1024x768p60-DM10", 65m, 1024, 160, 136, 24, 768, 29, 6, 3, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 0, "4:3", "DMT"));
            _resolutions.Add(new Resolution("1024x768p70-DM11", 75m, 1024, 144, 136, 24, 768, 29, 6, 3, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 0, "4:3", "DMT"));
            _resolutions.Add(new Resolution("1024x768p75-DM12", 78.75m, 1024, 176, 96, 16, 768, 28, 3, 1, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 0, "4:3", "DMT"));
            _resolutions.Add(new Resolution("1024x768p85-DM13", 94.5m, 1024, 208, 96, 48, 768, 36, 3, 1, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 0, "4:3", "DMT"));
            _resolutions.Add(new Resolution("1024x768p120-RB-DM14", 115.5m, 1024, 80, 32, 48, 768, 38, 4, 3, SyncPolarity.P, SyncPolarity.N, ScanType.p, 1000, 0, "4:3", "DMT"));
            _resolutions.Add(new Resolution("1152x864p75-DM15", 108m, 1152, 256, 128, 64, 864, 32, 3, 1, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 0, "4:3", "DMT"));
            _resolutions.Add(new Resolution("1280x768p60-RB-DM16", 68.25m, 1280, 80, 32, 48, 768, 12, 7, 3, SyncPolarity.P, SyncPolarity.N, ScanType.p, 1000, 0, "5:3", "DMT"));
            _resolutions.Add(new Resolution("1280x768p60-DM17", 79.5m, 1280, 192, 128, 64, 768, 20, 7, 3, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "5:3", "DMT"));
            _resolutions.Add(new Resolution("1280x768p75-DM18", 102.25m, 1280, 208, 128, 80, 768, 27, 7, 3, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "5:3", "DMT"));
            _resolutions.Add(new Resolution("1280x768p85-DM19", 117.5m, 1280, 216, 136, 80, 768, 31, 7, 3, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "5:3", "DMT"));
            _resolutions.Add(new Resolution("1280x768p120-RB-DM1A", 140.25m, 1280, 80, 32, 48, 768, 35, 7, 3, SyncPolarity.P, SyncPolarity.N, ScanType.p, 1000, 0, "5:3", "DMT"));
            _resolutions.Add(new Resolution("1280x800p60-RB-DM1B", 71m, 1280, 80, 32, 48, 800, 14, 6, 3, SyncPolarity.P, SyncPolarity.N, ScanType.p, 1000, 0, "16:10", "DMT"));
            _resolutions.Add(new Resolution("1280x800p60-DM1C", 83.5m, 1280, 200, 128, 72, 800, 22, 6, 3, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "16:10", "DMT"));
            _resolutions.Add(new Resolution("1280x800p75-DM1D", 106.5m, 1280, 208, 128, 80, 800, 29, 6, 3, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "16:10", "DMT"));
            _resolutions.Add(new Resolution("1280x800p85-DM1E", 122.5m, 1280, 216, 136, 80, 800, 34, 6, 3, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "16:10", "DMT"));
            _resolutions.Add(new Resolution("1280x800p120-RB-DM1F", 146.25m, 1280, 80, 32, 48, 800, 38, 6, 3, SyncPolarity.P, SyncPolarity.N, ScanType.p, 1000, 0, "16:10", "DMT"));
            _resolutions.Add(new Resolution("1280x960p60-DM20", 108m, 1280, 312, 112, 96, 960, 36, 3, 1, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 0, "4:3", "DMT"));
            _resolutions.Add(new Resolution("1280x960p85-DM21", 148.5m, 1280, 224, 160, 64, 960, 47, 3, 1, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 0, "4:3", "DMT"));
            _resolutions.Add(new Resolution("1280x960p120-RB-DM22", 175.5m, 1280, 80, 32, 48, 960, 50, 4, 3, SyncPolarity.P, SyncPolarity.N, ScanType.p, 1000, 0, "4:3", "DMT"));
            _resolutions.Add(new Resolution("1280x1024p60-DM23", 108m, 1280, 248, 112, 48, 1024, 38, 3, 1, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 0, "5:4", "DMT"));
            _resolutions.Add(new Resolution("1280x1024p75-DM24", 135m, 1280, 248, 144, 16, 1024, 38, 3, 1, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 0, "5:4", "DMT"));
            _resolutions.Add(new Resolution("1280x1024p85-DM25", 157.5m, 1280, 224, 160, 64, 1024, 44, 3, 1, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 0, "5:4", "DMT"));
            _resolutions.Add(new Resolution("1280x1024p120-RB-DM26", 187.25m, 1280, 80, 32, 48, 1024, 50, 7, 3, SyncPolarity.P, SyncPolarity.N, ScanType.p, 1000, 0, "5:4", "DMT"));
            _resolutions.Add(new Resolution("1360x768p60-DM27", 85.5m, 1360, 256, 112, 64, 768, 18, 6, 3, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 0, "16:9", "DMT"));
            _resolutions.Add(new Resolution("1360x768p120-RB-DM28", 148.25m, 1360, 80, 32, 48, 768, 37, 5, 3, SyncPolarity.P, SyncPolarity.N, ScanType.p, 1000, 0, "16:9", "DMT"));
            _resolutions.Add(new Resolution("1400x1050p60-RB-DM29", 101m, 1400, 80, 32, 48, 1050, 23, 4, 3, SyncPolarity.P, SyncPolarity.N, ScanType.p, 1000, 0, "4:3", "DMT"));
            _resolutions.Add(new Resolution("1400x1050p60-DM2A", 121.75m, 1400, 232, 144, 88, 1050, 32, 4, 3, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "4:3", "DMT"));
            _resolutions.Add(new Resolution("1400x1050p75-DM2B", 156m, 1400, 248, 144, 104, 1050, 42, 4, 3, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "4:3", "DMT"));
            _resolutions.Add(new Resolution("1400x1050p85-DM2C", 179.5m, 1400, 256, 152, 104, 1050, 48, 4, 3, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "4:3", "DMT"));
            // This row and several later ones pass an empty aspect-ratio string.
            _resolutions.Add(new Resolution("1400x1050p120-RB-DM2D", 208m, 1400, 80, 32, 48, 1050, 55, 4, 3, SyncPolarity.P, SyncPolarity.N, ScanType.p, 1000, 0, "", "DMT"));
            _resolutions.Add(new Resolution("1440x900p60-RB-DM2E", 88.75m, 1440, 80, 32, 48, 900, 17, 6, 3, SyncPolarity.P, SyncPolarity.N, ScanType.p, 1000, 0, "16:10", "DMT"));
            _resolutions.Add(new Resolution("1440x900p60-DM2F", 106.5m, 1440, 232, 152, 80, 900, 25, 6, 3, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "16:10", "DMT"));
            _resolutions.Add(new Resolution("1440x900p75-DM30", 136.75m, 1440, 248, 152, 96, 900, 33, 6, 3, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "16:10", "DMT"));
            _resolutions.Add(new Resolution("1440x900p85-DM31", 157m, 1440, 256, 152, 104, 900, 39, 6, 3, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "16:10", "DMT"));
            _resolutions.Add(new Resolution("1440x900p120-RB-DM32", 182.75m, 1440, 80, 32, 48, 900, 44, 6, 3, SyncPolarity.P, SyncPolarity.N, ScanType.p, 1000, 0, "", "DMT"));
            // Rows DM33 to DM37 share all their integer and polarity arguments and differ only in
            // name and clock value. The clock scales exactly with the refresh rate in the name:
            // 162 at 60 becomes 162 × 65/60 = 175.5 at 65, and 162 × 75/60 = 202.5 at 75.
            _resolutions.Add(new Resolution("1600x1200p60-DM33", 162m, 1600, 304, 192, 64, 1200, 46, 3, 1, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 0, "4:3", "DMT"));
            _resolutions.Add(new Resolution("1600x1200p65-DM34", 175.5m, 1600, 304, 192, 64, 1200, 46, 3, 1, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 0, "", "DMT"));
            _resolutions.Add(new Resolution("1600x1200p70-DM35", 189m, 1600, 304, 192, 64, 1200, 46, 3, 1, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 0, "", "DMT"));
            _resolutions.Add(new Resolution("1600x1200p75-DM36", 202.5m, 1600, 304, 192, 64, 1200, 46, 3, 1, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 0, "", "DMT"));
            _resolutions.Add(new Resolution("1600x1200p85-DM37", 229.5m, 1600, 304, 192, 64, 1200, 46, 3, 1, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 0, "", "DMT"));
            _resolutions.Add(new Resolution("1600x1200p120-RB-DM38", 268.25m, 1600, 80, 32, 48, 1200, 64, 4, 3, SyncPolarity.P, SyncPolarity.N, ScanType.p, 1000, 0, "", "DMT"));
            _resolutions.Add(new Resolution("1680x1050p60-RB-DM39", 119m, 1680, 80, 32, 48, 1050, 21, 6, 3, SyncPolarity.P, SyncPolarity.N, ScanType.p, 1000, 0, "16:10", "DMT"));
            _resolutions.Add(new Resolution("1680x1050p60-DM3A", 146.25m, 1680, 280, 176, 104, 1050, 30, 6, 3, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "16:10", "DMT"));
            _resolutions.Add(new Resolution("1680x1050p75-DM3B", 187m, 1680, 296, 176, 120, 1050, 40, 6, 3, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "", "DMT"));
            _resolutions.Add(new Resolution("1680x1050p85-DM3C", 214.75m, 1680, 304, 176, 128, 1050, 46, 6, 3, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "", "DMT"));
            _resolutions.Add(new Resolution("1680x1050p120-RB-DM3D", 245.5m, 1680, 80, 32, 48, 1050, 53, 6, 3, SyncPolarity.P, SyncPolarity.N, ScanType.p, 1000, 0, "", "DMT"));
            _resolutions.Add(new Resolution("1792x1344p60-DM3E", 204.75m, 1792, 328, 200, 128, 1344, 46, 3, 1, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "", "DMT"));
            _resolutions.Add(new Resolution("1792x1344p75-DM3F", 261m, 1792, 352, 216, 96, 1344, 69, 3, 1, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "", "DMT"));
            _resolutions.Add(new Resolution("1792x1344p120-RB-DM40", 333.25m, 1792, 80, 32, 48, 1344, 72, 4, 3, SyncPolarity.P, SyncPolarity.N, ScanType.p, 1000, 0, "", "DMT"));
            _resolutions.Add(new Resolution("1856x1392p60-DM41", 218.25m, 1856, 352, 224, 96, 1392, 43, 3, 1, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "", "DMT"));
            _resolutions.Add(new Resolution("1856x1392p75-DM42", 288m, 1856, 352, 224, 128, 1392, 104, 3, 1, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "", "DMT"));
            _resolutions.Add(new Resolution("1856x1392p120-RB-DM43", 356.5m, 1856, 80, 32, 48, 1392, 75, 4, 3, SyncPolarity.P, SyncPolarity.N, ScanType.p, 1000, 0, "", "DMT"));
            _resolutions.Add(new Resolution("1920x1200p60-RB-DM44", 154m, 1920, 80, 32, 48, 1200, 26, 6, 3, SyncPolarity.P, SyncPolarity.N, ScanType.p, 1000, 0, "16:10", "DMT"));
            _resolutions.Add(new Resolution("1920x1200p60-DM45", 193.25m, 1920, 336, 200, 136, 1200, 36, 6, 3, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "", "DMT"));
            _resolutions.Add(new Resolution("1920x1200p75-DM46", 245.25m, 1920, 344, 208, 136, 1200, 46, 6, 3, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "", "DMT"));
            _resolutions.Add(new Resolution("1920x1200p85-DM47", 281.25m, 1920, 352, 208, 144, 1200, 53, 6, 3, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "", "DMT"));
            _resolutions.Add(new Resolution("1920x1200p120-RB-DM48", 317m, 1920, 80, 32, 48, 1200, 62, 6, 3, SyncPolarity.P, SyncPolarity.N, ScanType.p, 1000, 0, "", "DMT"));
            _resolutions.Add(new Resolution("1920x1440p60-DM49", 234m, 1920, 344, 208, 128, 1440, 56, 3, 1, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "", "DMT"));
            _resolutions.Add(new Resolution("1920x1440p75-DM4A", 297m, 1920, 352, 224, 144, 1440, 56, 3, 1, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "", "DMT"));
            _resolutions.Add(new Resolution("1920x1440p120-RB-DM4B", 380.5m, 1920, 80, 32, 48, 1440, 78, 4, 3, SyncPolarity.P, SyncPolarity.N, ScanType.p, 1000, 0, "", "DMT"));
            _resolutions.Add(new Resolution("2560x1600p60-RB-DM4C", 268.5m, 2560, 80, 32, 48, 1600, 37, 6, 3, SyncPolarity.P, SyncPolarity.N, ScanType.p, 1000, 0, "", "DMT"));
            _resolutions.Add(new Resolution("2560x1600p60-DM4D", 348.5m, 2560, 472, 280, 192, 1600, 49, 6, 3, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "", "DMT"));
            _resolutions.Add(new Resolution("2560x1600p75-DM4E", 443.25m, 2560, 488, 280, 208, 1600, 63, 6, 3, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "", "DMT"));
            _resolutions.Add(new Resolution("2560x1600p85-DM4F", 505.25m, 2560, 488, 280, 208, 1600, 73, 6, 3, SyncPolarity.N, SyncPolarity.P, ScanType.p, 1000, 0, "", "DMT"));
            _resolutions.Add(new Resolution("2560x1600p120-RB-DM50", 552.75m, 2560, 80, 32, 48, 1600, 85, 6, 3, SyncPolarity.P, SyncPolarity.N, ScanType.p, 1000, 0, "", "DMT"));

            // Support is marked on every entry before any selection is made. The provider is
            // resolved from the MvvmCross container once per row, so it must be registered before
            // this constructor runs. Each flag is whatever IsSupportedDMTResolutionFilter returns
            // for that row.
            foreach (Resolution r2 in _resolutions)
            {
                r2.IsSupported = Mvx.IoCProvider.Resolve<Services.IResolutionManagerProvider>().IsSupportedDMTResolutionFilter(r2);
            }

            // Defaults to DM01 (640x350p85) by writing the field rather than the property. As a
            // result, neither PropertyChanged nor ApplyTiming fires during construction, and this
            // class does not apply the entry here. Index 0 always exists because the table above
            // has just added eighty rows.
            _selectedResolution = _resolutions[0];
        }

        /// <summary>
        /// Supplies this standard's step for applying a timing: the chosen table row is handed on
        /// rather than values being computed.
        /// </summary>
        protected override void OnApplyTiming()
        {
            // Passes the current selection and 0 to Resolution.Update. If a binding has set
            // SelectedResolution to null, null is what gets passed.
            Resolution.Update(SelectedResolution, 0);
        }
    }
}
