namespace Panther.WPF.Views.WallEditor
{
    /// <summary>
    /// Interaction logic for LabelsView.xaml
    /// </summary>
    public partial class LabelsView : BaseView
    {
        public LabelsView()
        {
            InitializeComponent();
        }
    }
}
