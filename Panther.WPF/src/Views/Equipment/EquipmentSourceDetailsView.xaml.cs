namespace Panther.WPF.Views.Equipment
{
    /// <summary>
    /// Interaction logic for EquipmentSourceDetailsView.xaml
    /// </summary>
    public partial class EquipmentSourceDetailsView : BasePageView
    {
        public EquipmentSourceDetailsView()
        {
            InitializeComponent();
        }
    }
}
