using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using MvvmCross.Commands;
using Panther.Core.ViewModels;
using Xunit;

namespace Panther.Tests
{
    /// <summary>
    /// A view is paired with its view model by name (XxxView with XxxViewModel). Each binding a view writes for
    /// its own view model must name one of that view model's properties, and Commands[Name] one of its commands;
    /// bindings inside templates, under another DataContext or with another source are left alone. Views whose
    /// view model is not (yet) in Panther.Core are skipped.
    /// </summary>
    public class ViewBindingTests
    {
        private static readonly Regex BindingPattern = new(@"^\{Binding\s*(?<args>.*)\}$", RegexOptions.Singleline);

        [Fact]
        public void ViewBindingsNameMembersOfTheirViewModels()
        {
            var viewModels = typeof(WCCommandAttribute).Assembly.GetTypes()
                .Where(t => t.Name.EndsWith("ViewModel", StringComparison.Ordinal))
                .ToLookup(t => t.Name);

            var failures = new List<string>();
            foreach (var file in Directory.EnumerateFiles(Path.Combine(RepositoryRoot(), "Panther.WPF", "src"), "*View.xaml", SearchOption.AllDirectories))
            {
                var name = Path.GetFileNameWithoutExtension(file);
                var viewModel = viewModels[name[..^"View".Length] + "ViewModel"].FirstOrDefault();
                if (viewModel != null)
                {
                    Check(XDocument.Load(file).Root, viewModel, name, failures);
                }
            }

            Assert.True(failures.Count == 0, string.Join(Environment.NewLine, failures));
        }

        private static void Check(XElement element, Type viewModel, string view, List<string> failures)
        {
            // An element with a DataContext of its own binds its other attributes and its content to that object.
            var own = element.Attribute("DataContext") is { } dataContext ? new[] { dataContext } : element.Attributes();
            foreach (var attribute in own)
            {
                var path = OwnPath(attribute.Value);
                if (path != null && !Names(viewModel, path))
                {
                    failures.Add($"{view}: {{Binding {path}}} on {element.Name.LocalName}.{attribute.Name.LocalName} names nothing on {viewModel.Name}");
                }
            }
            if (element.Attribute("DataContext") != null)
            {
                return;
            }

            // Templates, item styles and columns are written for the items.
            foreach (var child in element.Elements().Where(e => !Regex.IsMatch(e.Name.LocalName, "Template|ItemContainerStyle|\\.Columns$")))
            {
                Check(child, viewModel, view, failures);
            }
        }

        /// <summary>The path of a binding to the element's DataContext, or null.</summary>
        private static string OwnPath(string value)
        {
            var match = BindingPattern.Match(value.Trim());
            if (!match.Success)
            {
                return null;
            }

            var parts = Regex.Split(match.Groups["args"].Value, @",(?![^{]*\})").Select(p => p.Trim()).Where(p => p.Length > 0).ToList();
            if (parts.Any(p => p.StartsWith("ElementName") || p.StartsWith("RelativeSource") || p.StartsWith("Source")))
            {
                return null;
            }
            var path = parts.FirstOrDefault(p => p.StartsWith("Path=")) is { } named ? named["Path=".Length..] : parts.FirstOrDefault(p => !p.Contains('='));
            return string.IsNullOrEmpty(path) || path == "." ? null : path;
        }

        private static bool Names(Type viewModel, string path)
        {
            var first = Regex.Match(path, @"^(?<name>\w+)(\[(?<index>\w+)\])?");
            var name = first.Groups["name"].Value;
            if (name == "Commands" && first.Groups["index"].Success)
            {
                return viewModel.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Any(m => m.GetCustomAttribute<MvxCommandAttribute>(true) is { } command && (command.CommandName ?? m.Name) == first.Groups["index"].Value);
            }
            return viewModel.GetProperties(BindingFlags.Instance | BindingFlags.Public).Any(p => p.Name == name);
        }

        // The repository is found from this source file's path, which the compiler records.
        private static string RepositoryRoot([CallerFilePath] string thisFile = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(thisFile), "..", ".."));
        }
    }
}
