namespace Panther.WPF.Views.ConfigurationEditor;

public partial class SlotView : BaseView // This view must not be a BasePageView as it will bind the ContentСontrol within the WholeView to this DataContext
{
    #region constructor
    /// <summary>
    /// Only loads the XAML. Layout and bindings are defined in markup.
    /// </summary>
    public SlotView()
    {
        this.InitializeComponent();
    }
    #endregion
}
