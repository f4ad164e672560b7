namespace Panther.WPF.Views.Equipment
{
    /// <summary>
    /// Interaction logic for EquipmentDisplaySelectionDialogView.xaml
    /// </summary>
    public partial class EquipmentDisplaySelectionDialogView : BasePageView
    {
        public EquipmentDisplaySelectionDialogView()
        {
            // Loads the XAML markup; the named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
