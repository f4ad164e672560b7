using System.Reflection;
using System.Windows;

namespace Panther.WPF.Views
{
    /// <summary>
    /// The templates that show a child view model (a settings page, a dashboard part, a media-browser item, a
    /// panel of the wall editor) wherever a ContentControl or a list holds it: each view deriving BaseView is
    /// paired by name with its view model, XxxView with XxxViewModel, as the views container pairs pages and
    /// dialogs. Merged into the application's resources with PantherResources.xaml.
    /// </summary>
    public class ViewTemplateDictionary : ResourceDictionary
    {
        private const string ViewModelSuffix = "ViewModel";
        private const string ViewSuffix = "View";

        public ViewTemplateDictionary()
        {
            var own = typeof(BaseView).Assembly;
            var viewModels = own.GetReferencedAssemblies()
                .Where(n => n.Name.StartsWith("Panther", StringComparison.Ordinal))
                .Select(Assembly.Load)
                .Append(own)
                .SelectMany(LoadableTypes)
                .Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition && t.Name.EndsWith(ViewModelSuffix, StringComparison.Ordinal))
                .ToLookup(t => t.Name.Substring(0, t.Name.Length - ViewModelSuffix.Length));

            var views = LoadableTypes(own)
                .Where(t => typeof(BaseView).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(MainView) && t.Name.EndsWith(ViewSuffix, StringComparison.Ordinal));

            foreach (var view in views)
            {
                foreach (var viewModel in viewModels[view.Name.Substring(0, view.Name.Length - ViewSuffix.Length)])
                {
                    Add(new DataTemplateKey(viewModel), new DataTemplate(viewModel) { VisualTree = new FrameworkElementFactory(view) });
                }
            }
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}
