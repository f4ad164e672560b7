namespace Panther.WPF.Views.Equipment
{
    /// <summary>
    /// Interaction logic for EquipmentSourceSelectionDialogView.xaml
    /// </summary>
    public partial class EquipmentSourceSelectionDialogView : BasePageView
    {
        public EquipmentSourceSelectionDialogView()
        {
            // Loads the XAML markup; the named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
