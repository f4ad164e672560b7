// Stand-in for Xceed.Wpf.Toolkit (Extended WPF Toolkit, not served here): the default styles live in Themes/Generic.xaml.
using System.Windows;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
