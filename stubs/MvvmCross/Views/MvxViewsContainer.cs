// Stand-in for MvvmCross (not served by the package registry here): finds a view model's view by name.
using System.Reflection;

namespace MvvmCross.Views
{
    public interface IMvxViewsContainer
    {
        Type GetViewType(Type viewModelType);
    }

    /// <summary>
    /// XxxViewModel goes with the IMvxView class named XxxView in any loaded assembly.
    /// </summary>
    public class MvxViewsContainer : IMvxViewsContainer
    {
        private const string ViewModelSuffix = "ViewModel";

        private readonly Dictionary<Type, Type> _cache = new Dictionary<Type, Type>();

        public Type GetViewType(Type viewModelType)
        {
            lock (_cache)
            {
                if (_cache.TryGetValue(viewModelType, out var viewType))
                    return viewType;

                viewType = FindViewType(viewModelType) ?? throw new KeyNotFoundException($"No view found for {viewModelType.FullName}");
                _cache[viewModelType] = viewType;
                return viewType;
            }
        }

        private static Type FindViewType(Type viewModelType)
        {
            var name = viewModelType.Name;
            if (name.Contains('`'))
                name = name.Substring(0, name.IndexOf('`'));
            if (!name.EndsWith(ViewModelSuffix, StringComparison.Ordinal))
                return null;

            var viewName = name.Substring(0, name.Length - ViewModelSuffix.Length) + "View";

            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic)
                .SelectMany(LoadableTypes)
                .FirstOrDefault(t => t.Name == viewName && !t.IsAbstract && typeof(IMvxView).IsAssignableFrom(t));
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
