namespace Panther.WPF.Views.Equipment
{
    /// <summary>
    /// Interaction logic for EquipmentDisplayDetailsView.xaml
    /// </summary>
    public partial class EquipmentDisplayDetailsView : BasePageView
    {
        public EquipmentDisplayDetailsView()
        {
            InitializeComponent();
        }
    }
}
