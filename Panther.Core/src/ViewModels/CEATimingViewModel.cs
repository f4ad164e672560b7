/*
 * Builds a fixed catalogue of CEA-861 timing presets, marks each preset with a resolution-manager
 * filter, and copies the preset the user selects into the resolution being edited. The constructor
 * fills the Resolutions collection in a fixed order. It then asks the IoC-registered
 * IResolutionManagerProvider about every row and preselects the first row without raising any
 * notification. After that, each assignment to SelectedResolution raises a change notification and
 * then calls the inherited ApplyTiming, while the OnApplyTiming override passes the selected row
 * to Resolution.Update. The collection and the selection are the only two pieces of state this
 * class adds on top of TimingViewModel.
 */
using System.Collections.ObjectModel;

using MvvmCross;

using Panther.Core.Model;
using Panther.Core.Services;

namespace Panther.Core.ViewModels
{
    /// <summary>
    /// Narrows EditableProperties to EditableProperty.Name in the constructor; apart from that,
    /// this class picks one preset row and hands it to Resolution.Update.
    /// </summary>
    public class CEATimingViewModel : TimingViewModel
    {
        /// <summary>
        /// Initialized inline, and C# runs field initializers before the base(...) constructor
        /// call, so the collection already exists, still empty, while TimingViewModel's constructor
        /// runs. The constructor below then appends every preset to this same instance.
        /// </summary>
        ObservableCollection<Resolution> _resolutions = new ObservableCollection<Resolution>();
        /// <summary>
        /// The setter swaps the backing collection without raising a property-changed notification.
        /// It does not re-run the IsSupported pass from the constructor, and it leaves
        /// SelectedResolution on whatever row it held, which may not be in the new collection.
        /// </summary>
        public ObservableCollection<Resolution> Resolutions { get { return _resolutions; } set { _resolutions = value; } }
        /// <summary>
        /// Holds the current preset. The constructor writes it directly, so it is non-null once
        /// construction finishes, but the public setter below also accepts null.
        /// </summary>
        Resolution _selectedResolution;
        /// <summary>
        /// Order matters here: listeners hear about the new selection first, and then ApplyTiming
        /// runs; ApplyTiming is inherited, not declared in this class. There is no equality check,
        /// so assigning the row already selected still raises the notification and applies it
        /// again, and assigning null goes through the same two calls.
        /// </summary>
        public Panther.Core.Model.Resolution SelectedResolution { get { return _selectedResolution; } set { _selectedResolution = value; RaisePropertyChanged("SelectedResolution"); ApplyTiming(); } }

        /// <summary>
        /// r and the descriptive label go to the TimingViewModel constructor unchanged; this class
        /// keeps no reference of its own to r.
        /// </summary>
        public CEATimingViewModel(Resolution r) : base(r, "CEA-861-F (Consumer Electronics Association)")
        {
            // Assigns the single value EditableProperty.Name, replacing whatever the base
            // constructor may have set there.
            EditableProperties = EditableProperty.Name;

            // Rows are appended in the order shown, which is the order the collection exposes
            // them, and index 0 (this row) becomes the initial selection below. In every row, the
            // third and seventh arguments match the two sizes in the name text, the fifteenth
            // matches the number after "CE", and the last two strings are ratio text and a
            // specification label. Worked check on this row: 640+48+96+16 = 800 and 480+33+2+10 =
            // 525, and 25.175 × 1,000,000 / (800 × 525) ≈ 59.94, which matches the 59 in the name.
            _resolutions.Add(new Resolution("640x480p59-CE01", 25.175M, 640, 48, 96, 16, 480, 33, 2, 10, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1001, 1, "4:3", "CEA-861-D"));
            // Many presets come in pairs that share a CE number and every integer argument but
            // differ in the 1001/1000 argument and the first decimal. The decimal on the 1001 row
            // is the 1000 row's decimal times 1000/1001, rounded to three places; here 25.2 × 1000
            // / 1001 ≈ 25.175. The name texts also differ (p59 against p60), so names stay unique
            // where the CE number repeats.
            _resolutions.Add(new Resolution("640x480p60-CE01", 25.2M, 640, 48, 96, 16, 480, 33, 2, 10, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 1, "4:3", "CEA-861-D"));
            // The CE02 and CE03 rows differ only in their CE number and ratio text ("4:3" against
            // "16:9"). The same split repeats for many neighbouring CE numbers, such as CE06/CE07
            // and CE17/CE18.
            _resolutions.Add(new Resolution("720x480p59-CE02", 27M, 720, 60, 62, 16, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1001, 2, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("720x480p60-CE02", 27.027M, 720, 60, 62, 16, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 2, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("720x480p59-CE03", 27M, 720, 60, 62, 16, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1001, 3, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("720x480p60-CE03", 27.027M, 720, 60, 62, 16, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 3, "16:9", "CEA-861-D"));
            // Worked check for a 1280-wide row: 1280+220+40+110 = 1650 and 720+20+5+5 = 750, so
            // 74.25 × 1,000,000 / (1650 × 750) = 60, the number in this row's name.
            _resolutions.Add(new Resolution("1280x720p59-CE04", 74.176M, 1280, 220, 40, 110, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 4, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1280x720p60-CE04", 74.25M, 1280, 220, 40, 110, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 4, "16:9", "CEA-861-D"));
            // For rows built with ScanType.i, the same quotient comes out at half the name's
            // number. Here 1920+148+44+88 = 2200 and 1080+30+10+5 = 1125, so 74.25 × 1,000,000 /
            // (2200 × 1125) = 30 for a name reading i60. When adding an interlaced row, compare
            // its quotient with half the name's number.
            _resolutions.Add(new Resolution("1920x1080i59-CE05", 74.176M, 1920, 148, 44, 88, 1080, 30, 10, 5, SyncPolarity.P, SyncPolarity.P, ScanType.i, 1001, 5, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1920x1080i60-CE05", 74.25M, 1920, 148, 44, 88, 1080, 30, 10, 5, SyncPolarity.P, SyncPolarity.P, ScanType.i, 1000, 5, "16:9", "CEA-861-D"));
            // Halving holds for the 1440-wide interlaced rows as well: 1440+114+124+38 = 1716 and
            // 480+30+6+9 = 525, and 27.027 × 1,000,000 / (1716 × 525) = 30 for the i60 name.
            _resolutions.Add(new Resolution("1440x480i59-CE06", 27M, 1440, 114, 124, 38, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.i, 1001, 6, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x480i60-CE06", 27.027M, 1440, 114, 124, 38, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.i, 1000, 6, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x480i59-CE07", 27M, 1440, 114, 124, 38, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.i, 1001, 7, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x480i60-CE07", 27.027M, 1440, 114, 124, 38, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.i, 1000, 7, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x240p59-CE08", 26.949M, 1440, 114, 124, 38, 240, 15, 3, 4, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1001, 8, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x240p60-CE08", 26.976M, 1440, 114, 124, 38, 240, 15, 3, 4, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 8, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x240p59-CE09", 27M, 1440, 114, 124, 38, 240, 15, 3, 4, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1001, 9, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x240p60-CE09", 27.027M, 1440, 114, 124, 38, 240, 15, 3, 4, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 9, "16:9", "CEA-861-D"));
            // Every horizontal argument is twice that of the 1440-wide rows, so the sum doubles to
            // 3432. Doubling the decimal to 54.054 keeps the quotient unchanged: 54.054 ×
            // 1,000,000 / (3432 × 525) = 30.
            _resolutions.Add(new Resolution("2880x480i59-CE10", 54M, 2880, 228, 248, 76, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.i, 1001, 10, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("2880x480i60-CE10", 54.054M, 2880, 228, 248, 76, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.i, 1000, 10, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("2880x480i59-CE11", 54M, 2880, 228, 248, 76, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.i, 1001, 11, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("2880x480i60-CE11", 54.054M, 2880, 228, 248, 76, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.i, 1000, 11, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("2880x240p59-CE12", 54M, 2880, 228, 248, 76, 240, 15, 3, 4, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1001, 12, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("2880x240p60-CE12", 54.054M, 2880, 228, 248, 76, 240, 15, 3, 4, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 12, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("2880x240p59-CE13", 54M, 2880, 228, 248, 76, 240, 15, 3, 4, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1001, 13, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("2880x240p60-CE13", 54.054M, 2880, 228, 248, 76, 240, 15, 3, 4, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 13, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x480p59-CE14", 54M, 1440, 120, 124, 32, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1001, 14, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x480p60-CE14", 54.054M, 1440, 120, 124, 32, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 14, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x480p59-CE15", 54M, 1440, 120, 124, 32, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1001, 15, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x480p60-CE15", 54.054M, 1440, 120, 124, 32, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 15, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1920x1080p59-CE16", 148.352M, 1920, 148, 44, 88, 1080, 36, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 16, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1920x1080p60-CE16", 148.5M, 1920, 148, 44, 88, 1080, 36, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 16, "16:9", "CEA-861-D"));
            // Rows with the 1000 argument and no 1001 partner, like this one, stand alone. Here
            // 720+68+64+12 = 864, 576+39+5+5 = 625, and 27 × 1,000,000 / (864 × 625) = 50.
            _resolutions.Add(new Resolution("720x576p50-CE17", 27M, 720, 68, 64, 12, 576, 39, 5, 5, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 17, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("720x576p50-CE18", 27M, 720, 68, 64, 12, 576, 39, 5, 5, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 18, "16:9", "CEA-861-D"));
            // Compared with CE04, this row changes only the sixth argument (110 to 440), the
            // 1001/1000 choice and the CE number. The larger sixth argument lowers the quotient:
            // 1280+220+40+440 = 1980, and 74.25 × 1,000,000 / (1980 × 750) = 50.
            _resolutions.Add(new Resolution("1280x720p50-CE19", 74.25M, 1280, 220, 40, 440, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 19, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1920x1080i50-CE20", 74.25M, 1920, 148, 44, 528, 1080, 30, 10, 5, SyncPolarity.P, SyncPolarity.P, ScanType.i, 1000, 20, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x576i50-CE21", 27M, 1440, 138, 126, 24, 576, 38, 6, 5, SyncPolarity.N, SyncPolarity.N, ScanType.i, 1000, 21, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x576i50-CE22", 27M, 1440, 138, 126, 24, 576, 38, 6, 5, SyncPolarity.N, SyncPolarity.N, ScanType.i, 1000, 22, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x288p50-CE23", 27M, 1440, 138, 126, 24, 288, 19, 3, 2, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 23, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x288p50-CE24", 27M, 1440, 138, 126, 24, 288, 19, 3, 2, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 24, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("2880x576i50-CE25", 54M, 2880, 276, 252, 48, 576, 38, 6, 5, SyncPolarity.N, SyncPolarity.N, ScanType.i, 1000, 25, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("2880x576i50-CE26", 54M, 2880, 276, 252, 48, 576, 38, 6, 5, SyncPolarity.N, SyncPolarity.N, ScanType.i, 1000, 26, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("2880x288p50-CE27", 54M, 2880, 276, 252, 48, 288, 19, 3, 2, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 27, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("2880x288p50-CE28", 54M, 2880, 276, 252, 48, 288, 19, 3, 2, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 28, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x576p50-CE29", 54M, 1440, 136, 128, 24, 576, 39, 5, 5, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 29, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x576p50-CE30", 54M, 1440, 136, 128, 24, 576, 39, 5, 5, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 30, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1920x1080p50-CE31", 148.5M, 1920, 148, 44, 528, 1080, 36, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 31, "16:9", "CEA-861-D"));
            // The p23 and p24 rows lengthen the sixth argument further, to 638. So 1920+148+44+638
            // = 2750, 1080+36+5+4 = 1125, and 74.25 × 1,000,000 / (2750 × 1125) = 24.
            _resolutions.Add(new Resolution("1920x1080p23-CE32", 74.176M, 1920, 148, 44, 638, 1080, 36, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 32, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1920x1080p24-CE32", 74.25M, 1920, 148, 44, 638, 1080, 36, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 32, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1920x1080p25-CE33", 74.25M, 1920, 148, 44, 528, 1080, 36, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 33, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1920x1080p29-CE34", 74.176M, 1920, 148, 44, 88, 1080, 36, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 34, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1920x1080p30-CE34", 74.25M, 1920, 148, 44, 88, 1080, 36, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 34, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("2880x480p59-CE35", 108M, 2880, 240, 248, 64, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1001, 35, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("2880x480p60-CE35", 108.108M, 2880, 240, 248, 64, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 35, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("2880x480p59-CE36", 108M, 2880, 240, 248, 64, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1001, 36, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("2880x480p60-CE36", 108.108M, 2880, 240, 248, 64, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 36, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("2880x576p50-CE37", 108M, 2880, 272, 256, 48, 576, 39, 5, 5, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 37, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("2880x576p50-CE38", 108M, 2880, 272, 256, 48, 576, 39, 5, 5, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 38, "16:9", "CEA-861-D"));
            // This is the one row whose two SyncPolarity arguments differ (P then N), and its
            // integer arguments match no other 1920x1080 row. The interlaced halving still holds:
            // 1920+184+168+32 = 2304, 1080+114+10+46 = 1250, and 72 × 1,000,000 / (2304 × 1250) =
            // 25 for the i50 name.
            _resolutions.Add(new Resolution("1920x1080i50-CE39", 72M, 1920, 184, 168, 32, 1080, 114, 10, 46, SyncPolarity.P, SyncPolarity.N, ScanType.i, 1000, 39, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1920x1080i100-CE40", 148.5M, 1920, 148, 44, 528, 1080, 30, 10, 5, SyncPolarity.P, SyncPolarity.P, ScanType.i, 1000, 40, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1280x720p100-CE41", 148.5M, 1280, 220, 40, 440, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 41, "16:9", "CEA-861-D"));
            // These rows keep CE17's integers and only double the decimal, which doubles the
            // quotient: 54 × 1,000,000 / (864 × 625) = 100.
            _resolutions.Add(new Resolution("720x576p100-CE42", 54M, 720, 68, 64, 12, 576, 39, 5, 5, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 42, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("720x576p100-CE43", 54M, 720, 68, 64, 12, 576, 39, 5, 5, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 43, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x576i100-CE44", 54M, 1440, 138, 126, 24, 576, 38, 6, 5, SyncPolarity.N, SyncPolarity.N, ScanType.i, 1000, 44, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x576i100-CE45", 54M, 1440, 138, 126, 24, 576, 38, 6, 5, SyncPolarity.N, SyncPolarity.N, ScanType.i, 1000, 45, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1920x1080i119-CE46", 148.352M, 1920, 148, 44, 88, 1080, 30, 10, 5, SyncPolarity.P, SyncPolarity.P, ScanType.i, 1001, 46, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1920x1080i120-CE46", 148.5M, 1920, 148, 44, 88, 1080, 30, 10, 5, SyncPolarity.P, SyncPolarity.P, ScanType.i, 1000, 46, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1280x720p119-CE47", 148.352M, 1280, 220, 40, 110, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 47, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1280x720p120-CE47", 148.5M, 1280, 220, 40, 110, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 47, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("720x480p119-CE48", 54M, 720, 60, 62, 16, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1001, 48, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("720x480p120-CE48", 54.054M, 720, 60, 62, 16, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 48, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("720x480p119-CE49", 54M, 720, 60, 62, 16, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1001, 49, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("720x480p120-CE49", 54.054M, 720, 60, 62, 16, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 49, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x480i119-CE50", 54M, 1440, 114, 124, 38, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.i, 1001, 50, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x480i120-CE50", 54.054M, 1440, 114, 124, 38, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.i, 1000, 50, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x480i119-CE51", 54M, 1440, 114, 124, 38, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.i, 1001, 51, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x480i120-CE51", 54.054M, 1440, 114, 124, 38, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.i, 1000, 51, "16:9", "CEA-861-D"));
            // Doubling the decimal again gives 108 × 1,000,000 / (864 × 625) = 200, the number in
            // this name.
            _resolutions.Add(new Resolution("720x576p200-CE52", 108M, 720, 68, 64, 12, 576, 39, 5, 5, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 52, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("720x576p200-CE53", 108M, 720, 68, 64, 12, 576, 39, 5, 5, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 53, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x576i200-CE54", 108M, 1440, 138, 126, 24, 576, 38, 6, 5, SyncPolarity.N, SyncPolarity.N, ScanType.i, 1000, 54, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x576i200-CE55", 108M, 1440, 138, 126, 24, 576, 38, 6, 5, SyncPolarity.N, SyncPolarity.N, ScanType.i, 1000, 55, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("720x480p239-CE56", 108M, 720, 60, 62, 16, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1001, 56, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("720x480p240-CE56", 108.108M, 720, 60, 62, 16, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 56, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("720x480p239-CE57", 108M, 720, 60, 62, 16, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1001, 57, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("720x480p240-CE57", 108.108M, 720, 60, 62, 16, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.p, 1000, 57, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x480i239-CE58", 108M, 1440, 114, 124, 38, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.i, 1001, 58, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x480i240-CE58", 108.108M, 1440, 114, 124, 38, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.i, 1000, 58, "4:3", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x480i239-CE59", 108M, 1440, 114, 124, 38, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.i, 1001, 59, "16:9", "CEA-861-D"));
            _resolutions.Add(new Resolution("1440x480i240-CE59", 108.108M, 1440, 114, 124, 38, 480, 30, 6, 9, SyncPolarity.N, SyncPolarity.N, ScanType.i, 1000, 59, "16:9", "CEA-861-D"));
            // From here on the last argument is "CEA-861-F" instead of "CEA-861-D". Check:
            // 1280+220+40+1760 = 3300, the 720-based sum is 750, and 59.4 × 1,000,000 / (3300 ×
            // 750) = 24.
            _resolutions.Add(new Resolution("1280x720p23-CE60", 59.341M, 1280, 220, 40, 1760, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 60, "16:9", "CEA-861-F"));
            _resolutions.Add(new Resolution("1280x720p24-CE60", 59.4M, 1280, 220, 40, 1760, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 60, "16:9", "CEA-861-F"));
            _resolutions.Add(new Resolution("1280x720p25-CE61", 74.25M, 1280, 220, 40, 2420, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 61, "16:9", "CEA-861-F"));
            _resolutions.Add(new Resolution("1280x720p29-CE62", 74.176M, 1280, 220, 40, 1760, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 62, "16:9", "CEA-861-F"));
            _resolutions.Add(new Resolution("1280x720p30-CE62", 74.25M, 1280, 220, 40, 1760, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 62, "16:9", "CEA-861-F"));
            // In this pair the 1000 row is added before its 1001 partner, the reverse of the
            // neighbouring pairs. The p120 entry therefore appears ahead of p119 in the
            // collection.
            _resolutions.Add(new Resolution("1920x1080p120-CE63", 297M, 1920, 148, 44, 88, 1080, 36, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 63, "16:9", "CEA-861-F"));
            _resolutions.Add(new Resolution("1920x1080p119-CE63", 296.703M, 1920, 148, 44, 88, 1080, 36, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 63, "16:9", "CEA-861-F"));
            _resolutions.Add(new Resolution("1920x1080p100-CE64", 297M, 1920, 148, 44, 528, 1080, 36, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 64, "16:9", "CEA-861-F"));
            // CE65 through CE78 repeat earlier 1280x720 and 1920x1080 rows argument for argument,
            // differing only in the CE number, the ratio text "64:27" and, where the earlier row
            // carried "CEA-861-D", the final label. For example, CE68 matches CE19 and CE76
            // matches CE16.
            _resolutions.Add(new Resolution("1280x720p23-CE65", 59.341M, 1280, 220, 40, 1760, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 65, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1280x720p24-CE65", 59.4M, 1280, 220, 40, 1760, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 65, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1280x720p25-CE66", 74.25M, 1280, 220, 40, 2420, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 66, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1280x720p29-CE67", 74.176M, 1280, 220, 40, 1760, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 67, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1280x720p30-CE67", 74.25M, 1280, 220, 40, 1760, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 67, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1280x720p50-CE68", 74.25M, 1280, 220, 40, 440, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 68, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1280x720p59-CE69", 74.176M, 1280, 220, 40, 110, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 69, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1280x720p60-CE69", 74.25M, 1280, 220, 40, 110, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 69, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1280x720p100-CE70", 148.5M, 1280, 220, 40, 440, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 70, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1280x720p119-CE71", 148.352M, 1280, 220, 40, 110, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 71, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1280x720p120-CE71", 148.5M, 1280, 220, 40, 110, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 71, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1920x1080p23-CE72", 74.176M, 1920, 148, 44, 638, 1080, 36, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 72, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1920x1080p24-CE72", 74.25M, 1920, 148, 44, 638, 1080, 36, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 72, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1920x1080p25-CE73", 74.25M, 1920, 148, 44, 528, 1080, 36, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 73, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1920x1080p29-CE74", 74.176M, 1920, 148, 44, 88, 1080, 36, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 74, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1920x1080p30-CE74", 74.25M, 1920, 148, 44, 88, 1080, 36, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 74, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1920x1080p50-CE75", 148.5M, 1920, 148, 44, 528, 1080, 36, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 75, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1920x1080p59-CE76", 148.352M, 1920, 148, 44, 88, 1080, 36, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 76, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1920x1080p60-CE76", 148.5M, 1920, 148, 44, 88, 1080, 36, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 76, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1920x1080p100-CE77", 297M, 1920, 148, 44, 528, 1080, 36, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 77, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1920x1080p119-CE78", 296.703M, 1920, 148, 44, 88, 1080, 36, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 78, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1920x1080p120-CE78", 297M, 1920, 148, 44, 88, 1080, 36, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 78, "64:27", "CEA-861-F"));
            // The 1680-wide rows use their own sixth argument for each rate. Check for p24:
            // 1680+220+40+1360 = 3300, and 59.4 × 1,000,000 / (3300 × 750) = 24. For CE80 below,
            // 1680+220+40+1228 = 3168, and 59.4 × 1,000,000 / (3168 × 750) = 25.
            _resolutions.Add(new Resolution("1680x720p23-CE79", 59.341M, 1680, 220, 40, 1360, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 79, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1680x720p24-CE79", 59.4M, 1680, 220, 40, 1360, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 79, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1680x720p25-CE80", 59.4M, 1680, 220, 40, 1228, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 80, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1680x720p29-CE81", 59.341M, 1680, 220, 40, 700, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 81, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1680x720p30-CE81", 59.4M, 1680, 220, 40, 700, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 81, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1680x720p50-CE82", 82.5M, 1680, 220, 40, 260, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 82, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1680x720p59-CE83", 98.901M, 1680, 220, 40, 260, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 83, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1680x720p60-CE83", 99M, 1680, 220, 40, 260, 720, 20, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 83, "64:27", "CEA-861-F"));
            // From CE84 on, the eighth argument rises from 20 to 95 instead of the sixth growing
            // further. So 1680+220+40+60 = 2000, 720+95+5+5 = 825, and 165 × 1,000,000 / (2000 ×
            // 825) = 100.
            _resolutions.Add(new Resolution("1680x720p100-CE84", 165M, 1680, 220, 40, 60, 720, 95, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 84, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1680x720p119-CE85", 197.802M, 1680, 220, 40, 60, 720, 95, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 85, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("1680x720p120-CE85", 198M, 1680, 220, 40, 60, 720, 95, 5, 5, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 85, "64:27", "CEA-861-F"));
            // Check: 2560+148+44+998 = 3750, 1080+11+5+4 = 1100, and 99 × 1,000,000 / (3750 ×
            // 1100) = 24. Within the 2560-wide block the eighth argument varies between rows (11,
            // 36, 161), so these rows cannot be derived from one another by changing only the
            // sixth argument.
            _resolutions.Add(new Resolution("2560x1080p23-CE86", 98.901M, 2560, 148, 44, 998, 1080, 11, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 86, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("2560x1080p24-CE86", 99M, 2560, 148, 44, 998, 1080, 11, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 86, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("2560x1080p25-CE87", 90M, 2560, 148, 44, 448, 1080, 36, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 87, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("2560x1080p29-CE88", 118.681M, 2560, 148, 44, 768, 1080, 36, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 88, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("2560x1080p30-CE88", 118.8M, 2560, 148, 44, 768, 1080, 36, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 88, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("2560x1080p50-CE89", 185.625M, 2560, 148, 44, 548, 1080, 36, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 89, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("2560x1080p59-CE90", 197.802M, 2560, 148, 44, 248, 1080, 11, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 90, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("2560x1080p60-CE90", 198M, 2560, 148, 44, 248, 1080, 11, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 90, "64:27", "CEA-861-F"));
            // Check: 2560+148+44+218 = 2970, 1080+161+5+4 = 1250, and 371.25 × 1,000,000 / (2970 ×
            // 1250) = 100.
            _resolutions.Add(new Resolution("2560x1080p100-CE91", 371.25M, 2560, 148, 44, 218, 1080, 161, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 91, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("2560x1080p119-CE92", 494.505M, 2560, 148, 44, 548, 1080, 161, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 92, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("2560x1080p120-CE92", 495M, 2560, 148, 44, 548, 1080, 161, 5, 4, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 92, "64:27", "CEA-861-F"));
            // CE93–CE97 and CE103–CE107 are identical row for row apart from the CE number and the
            // ratio text ("16:9" against "64:27"). Check for the 60 rows: 3840+296+88+176 = 4400,
            // 2160+72+10+8 = 2250, and 594 × 1,000,000 / (4400 × 2250) = 60.
            _resolutions.Add(new Resolution("3840x2160p23-CE93", 296.703M, 3840, 296, 88, 1276, 2160, 72, 10, 8, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 93, "16:9", "CEA-861-F"));
            _resolutions.Add(new Resolution("3840x2160p24-CE93", 297M, 3840, 296, 88, 1276, 2160, 72, 10, 8, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 93, "16:9", "CEA-861-F"));
            _resolutions.Add(new Resolution("3840x2160p25-CE94", 297M, 3840, 296, 88, 1056, 2160, 72, 10, 8, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 94, "16:9", "CEA-861-F"));
            _resolutions.Add(new Resolution("3840x2160p29-CE95", 296.703M, 3840, 296, 88, 176, 2160, 72, 10, 8, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 95, "16:9", "CEA-861-F"));
            _resolutions.Add(new Resolution("3840x2160p30-CE95", 297M, 3840, 296, 88, 176, 2160, 72, 10, 8, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 95, "16:9", "CEA-861-F"));
            _resolutions.Add(new Resolution("3840x2160p50-CE96", 594M, 3840, 296, 88, 1056, 2160, 72, 10, 8, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 96, "16:9", "CEA-861-F"));
            _resolutions.Add(new Resolution("3840x2160p59-CE97", 593.407M, 3840, 296, 88, 176, 2160, 72, 10, 8, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 97, "16:9", "CEA-861-F"));
            _resolutions.Add(new Resolution("3840x2160p60-CE97", 594M, 3840, 296, 88, 176, 2160, 72, 10, 8, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 97, "16:9", "CEA-861-F"));
            // The 4096-wide rows use the ratio text "256:135". Check: 4096+296+88+1020 = 5500, and
            // 297 × 1,000,000 / (5500 × 2250) = 24.
            _resolutions.Add(new Resolution("4096x2160p23-CE98", 296.703M, 4096, 296, 88, 1020, 2160, 72, 10, 8, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 98, "256:135", "CEA-861-F"));
            _resolutions.Add(new Resolution("4096x2160p24-CE98", 297M, 4096, 296, 88, 1020, 2160, 72, 10, 8, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 98, "256:135", "CEA-861-F"));
            // From CE99 on, the fourth argument drops from 296 to 128. So 4096+128+88+968 = 5280,
            // and 297 × 1,000,000 / (5280 × 2250) = 25.
            _resolutions.Add(new Resolution("4096x2160p25-CE99", 297M, 4096, 128, 88, 968, 2160, 72, 10, 8, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 99, "256:135", "CEA-861-F"));
            _resolutions.Add(new Resolution("4096x2160p29-CE100", 296.703M, 4096, 128, 88, 88, 2160, 72, 10, 8, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 100, "256:135", "CEA-861-F"));
            _resolutions.Add(new Resolution("4096x2160p30-CE100", 297M, 4096, 128, 88, 88, 2160, 72, 10, 8, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 100, "256:135", "CEA-861-F"));
            _resolutions.Add(new Resolution("4096x2160p50-CE101", 594M, 4096, 128, 88, 968, 2160, 72, 10, 8, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 101, "256:135", "CEA-861-F"));
            _resolutions.Add(new Resolution("4096x2160p59-CE102", 593.407M, 4096, 128, 88, 88, 2160, 72, 10, 8, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 102, "256:135", "CEA-861-F"));
            _resolutions.Add(new Resolution("4096x2160p60-CE102", 594M, 4096, 128, 88, 88, 2160, 72, 10, 8, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 102, "256:135", "CEA-861-F"));
            _resolutions.Add(new Resolution("3840x2160p23-CE103", 296.703M, 3840, 296, 88, 1276, 2160, 72, 10, 8, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 103, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("3840x2160p24-CE103", 297M, 3840, 296, 88, 1276, 2160, 72, 10, 8, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 103, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("3840x2160p25-CE104", 297M, 3840, 296, 88, 1056, 2160, 72, 10, 8, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 104, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("3840x2160p29-CE105", 296.703M, 3840, 296, 88, 176, 2160, 72, 10, 8, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 105, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("3840x2160p30-CE105", 297M, 3840, 296, 88, 176, 2160, 72, 10, 8, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 105, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("3840x2160p50-CE106", 594M, 3840, 296, 88, 1056, 2160, 72, 10, 8, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 106, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("3840x2160p59-CE107", 593.407M, 3840, 296, 88, 176, 2160, 72, 10, 8, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1001, 107, "64:27", "CEA-861-F"));
            _resolutions.Add(new Resolution("3840x2160p60-CE107", 594M, 3840, 296, 88, 176, 2160, 72, 10, 8, SyncPolarity.P, SyncPolarity.P, ScanType.p, 1000, 107, "64:27", "CEA-861-F"));

            // Runs after all 165 Add calls, so each row gets IsSupported set exactly once here.
            // Rows brought in later through the public Resolutions setter never pass through this
            // loop.
            foreach (Resolution res in _resolutions)
            {
                // Resolve is called once per row inside the loop rather than once before it. The
                // provider must already be registered in the MvvmCross container when this
                // constructor runs. Its answer for each row is stored on the row, and this class
                // never recomputes it.
                res.IsSupported = Mvx.IoCProvider.Resolve<IResolutionManagerProvider>().IsSupportedCEAResolutionFilter(res);
            }
            // Writes the backing field instead of the property, so construction raises no
            // SelectedResolution notification, and this constructor itself never reaches
            // ApplyTiming. Index 0 is the 640x480p59-CE01 row, and it is selected whatever its
            // IsSupported value.
            _selectedResolution = _resolutions[0];
        }

        /// <summary>
        /// Overrides the inherited timing step. It reads SelectedResolution at the time of the
        /// call, so it always uses the latest assignment, including a null one.
        /// </summary>
        protected override void OnApplyTiming()
        {
            // Passes the selected preset and the literal 0 to Resolution.Update. Nothing here
            // checks for null or for IsSupported, so a null or unsupported selection reaches
            // Update unchanged.
            Resolution.Update(SelectedResolution, 0);
        }
    }
}
