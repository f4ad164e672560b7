/*
 * Lets a user drag this control: a single-click press records the start point, and a later move
 * with the left button held past the system drag distance starts a move drag carrying the
 * DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System;

namespace Panther.WPF.Controls
{
    /// <summary>
    /// Interaction logic for AddableControl.xaml
    /// </summary>
    public partial class AddableControl : UserControl
    {
        /// <summary>
        /// Press position, measured relative to the window root, that later moves are compared
        /// against.
        /// </summary>
        Point initialMousePos;

        public AddableControl()
        {
            InitializeComponent();
        }

        private void PrevMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only a single click resets the start point.
            if (e.ClickCount == 1)
            {
                this.initialMousePos = e.GetPosition(null);
                e.Handled = true;
            }
        }

        private void PrevMouseMove(object sender, MouseEventArgs e)
        {
            e.Handled = true;
            Point pos = e.GetPosition(null);
            Vector diff = this.initialMousePos - pos;
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // With a threshold of 4, a 5-pixel horizontal move starts the drag.
                if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    UserControl control = sender as UserControl;
                    // Drop targets must request the "base" format to read the payload.
                    DataObject data = new DataObject("base", control.DataContext);
                    DragDrop.DoDragDrop(control, data, DragDropEffects.Move);
                }
            }
        }
    }
}
