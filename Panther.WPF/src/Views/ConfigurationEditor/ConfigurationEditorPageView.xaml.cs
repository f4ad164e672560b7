namespace Panther.WPF.Views.ConfigurationEditor;

[Region("Middle")]
public partial class ConfigurationEditorPageView : BaseView  // This view must not be a BasePageView as it will bind the ContentСontrol within the WholeView to this DataContext
{
    /// <summary>
    /// Only loads the XAML. Layout and bindings are defined in markup.
    /// </summary>
    public ConfigurationEditorPageView()
    {
        this.InitializeComponent();
    }
}
