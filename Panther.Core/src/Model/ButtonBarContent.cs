/*
 * Supplies two kinds of button-bar content: a plain text item, and a "don't show again" item whose
 * checkbox state is forwarded to a callback given at construction.
 */
using System;

namespace Panther.Core.Model
{
    public class InformationButtonBarContent : IButtonBarContent
    {
        public string Text { get; set; }
    }

    public class DontShowAgainButtonBarContent : IButtonBarContent
    {
        private bool _isChecked;
        public string Text { get; set; }

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                _isChecked = value;
                // The callback runs on every assignment, even when the value is unchanged, and it
                // is called without a null check.
                OnIsChecked(value);
            }
        }

        public Action<bool> OnIsChecked { get; }

        public DontShowAgainButtonBarContent(string text, Action<bool> onIsChecked)
        {
            Text = text;
            OnIsChecked = onIsChecked;
        }
    }
}
