/*
 * Code-behind for a user control that adds no logic of its own beyond loading its XAML-defined
 * content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Panther.WPF.Controls
{
    /// <summary>
    /// Interaction logic for EditorItemContextControl.xaml
    /// </summary>
    public partial class EditorItemContextControl : UserControl
    {
        public EditorItemContextControl()
        {
            InitializeComponent();
        }
    }
}
