/*
 * Edits one window's label: its text, font, position mode, alignment and format. Create must
 * supply the Window before any property reads it. Start fills the font and alignment lists.
 * Alignment maps to the window's LabelPosition through a 3×3 table where index 9 means absolute
 * positioning. Label text is validated before it is written, and a rejected value is shown once to
 * the view without reaching the model.
 */
using MvvmCross;

using Panther.Core.Model;
using Panther.Core.MVVM;
using Panther.Core.Extensions;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Panther.Core.ViewModels
{
    public class WindowLabelViewModel : BaseViewModel
    {
        public void Create(Window window)
        {
            Window = window;
        }

        public Window Window { get; set; }

        /// <summary>
        /// Indexed by the integer value of each supported label format, in this fixed order.
        /// </summary>
        private String[] LabelFormatDesciption = new String[] {
            "Window alias only",
            "Label text only",
            "Source alias only",
            "Window alias + Source alias",
            "Label text + Source alias",
            "Source alias + Window alias",
            "Source alias + Label text"};

        public List<FontWithSizes> FontWithSizes
        {
            get;
            set;
        } = new();

        public List<LabelAlignment> LabelAlignments
        {
            get;
            set;
        } = new();

        public override void Start()
        {
            // Fonts are grouped by name, and each name collects its sizes. For example, Arial 12,
            // Arial 16 and Mono 10 give two entries: Arial with 12 and 16, and Mono with 10. LINQ
            // grouping keeps the order in which each name first appears.
            foreach (var g in from item in ConfigurationService.Configuration.Resources.Fonts group item by item.Name)
            {
                var f = new Model.FontWithSizes(g.Key);

                foreach (var font in g)
                {
                    f.Sizes.Add(font.FontSize);
                }

                FontWithSizes.Add(f);
            }

            // Index is row × 3 + column, from 0 to 8. For example, Center and Middle give 4, and
            // Right and Bottom give 8.
            LabelAlignments.Add(new LabelAlignment(HorizontalAlignment.Left, VerticalAlignment.Top, 0));
            LabelAlignments.Add(new LabelAlignment(HorizontalAlignment.Center, VerticalAlignment.Top, 1));
            LabelAlignments.Add(new LabelAlignment(HorizontalAlignment.Right, VerticalAlignment.Top, 2));
            LabelAlignments.Add(new LabelAlignment(HorizontalAlignment.Left, VerticalAlignment.Middle, 3));
            LabelAlignments.Add(new LabelAlignment(HorizontalAlignment.Center, VerticalAlignment.Middle, 4));
            LabelAlignments.Add(new LabelAlignment(HorizontalAlignment.Right, VerticalAlignment.Middle, 5));
            LabelAlignments.Add(new LabelAlignment(HorizontalAlignment.Left, VerticalAlignment.Bottom, 6));
            LabelAlignments.Add(new LabelAlignment(HorizontalAlignment.Center, VerticalAlignment.Bottom, 7));
            LabelAlignments.Add(new LabelAlignment(HorizontalAlignment.Right, VerticalAlignment.Bottom, 8));

            base.Start();
        }

        /// <summary>
        /// Holds text that failed validation until the next read of LabelText. Only non-empty text
        /// can fail, so an empty value means nothing is pending.
        /// </summary>
        private string notValidLabelText = string.Empty;

        public string? LabelText
        {
            get
            {
                // The rejected text is returned once and then cleared, so the view keeps showing
                // what was typed next to its error. The read after that clears the error and
                // returns the window's stored text.
                if (!string.IsNullOrEmpty(notValidLabelText))
                {
                    var text = notValidLabelText;
                    notValidLabelText = string.Empty;
                    return text;
                }

                RemoveError(nameof(LabelText));

                return Window.LabelText;
            }
            set
            {
                if (IsLabelTextValid(value))
                {
                    Window.LabelText = value;
                }
                else
                {
                    notValidLabelText = value;
                }
            }
        }

        public bool IsLabelTextValid(string value)
        {
            var isValid = true;

            // Text equal to the stored value is accepted at once, and any earlier error is
            // cleared.
            if (value == Window.LabelText)
            {
                RemoveError(nameof(LabelText));
                return true;
            }

            if (!string.IsNullOrEmpty(value))
            {
                // The check is per UTF-16 char, so any code point above 255, including each
                // surrogate half, fails.
                if (value.ToCharArray().Any(c => c > 255))
                {
                    AddError($"Must be using the first 256 characters of Unicode, see help.", nameof(LabelText));
                    isValid = false;
                }
            }

            // Length counts UTF-16 chars. Twenty-one characters fail, and both this error and the
            // character error can be added for the same value.
            if (!string.IsNullOrEmpty(value) && value.Length > 20)
            {
                AddError($"Must be no more than 20 characters.", nameof(LabelText));
                isValid = false;
            }

            if (isValid)
            {
                RemoveError(nameof(LabelText));
            }

            return isValid;
        }

        public PositionMode PositionMode
        {
            // LabelPosition 9 means absolute placement. Any other value means one of the nine
            // alignment cells.
            get => Window.LabelPosition == 9 ? PositionMode.Absolute : PositionMode.Alignment;
            set
            {
                // Switching to alignment always resets the position to 0, top-left, so the two
                // alignment bindings are refreshed.
                Window.LabelPosition = value == PositionMode.Absolute ? 9 : 0;
                RaisePropertyChanged(nameof(PositionMode));
                RaisePropertyChanged(nameof(VerticalAlignment));
                RaisePropertyChanged(nameof(HorizontalAlignment));
            }
        }

        public HorizontalAlignment HorizontalAlignment
        {
            // When no cell matches, as with position 9, the alignment reads as Left, and
            // VerticalAlignment reads as Top.
            get => GetLablePosition()?.HorizontalAlignment ?? HorizontalAlignment.Left;
            set
            {
                // The new horizontal value is paired with the current vertical one. While
                // LabelPosition is 9, the vertical value reads Top, so choosing Right stores 2.
                SetLablePostion(value, VerticalAlignment);
                RaisePropertyChanged(nameof(HorizontalAlignment));
            }
        }

        public VerticalAlignment VerticalAlignment
        {
            get => GetLablePosition()?.VerticalAlignment ?? VerticalAlignment.Top;
            set
            {
                SetLablePostion(HorizontalAlignment, value);
                RaisePropertyChanged(nameof(VerticalAlignment));
            }
        }

        private void SetLablePostion(HorizontalAlignment hvalue, VerticalAlignment vvalue)
        {
            // A pair with no entry in LabelAlignments, including every pair before Start fills the
            // list, leaves LabelPosition unchanged.
            var index = LabelAlignments.FirstOrDefault(i => i.HorizontalAlignment == hvalue && i.VerticalAlignment == vvalue)?.LabelPositioniIndex;
            if (index.HasValue)
            {
                Window.LabelPosition = index.Value;
            }
        }

        private LabelAlignment GetLablePosition()
        {
            return LabelAlignments.FirstOrDefault(i => i.LabelPositioniIndex == Window.LabelPosition);
        }

        public List<object> LabelFormats
        {
            get
            {
                // A new list is built on every read. Each format's integer value picks its
                // description, so 3 shows "Window alias + Source alias", and a value outside 0 to
                // 6 throws IndexOutOfRangeException.
                var results = new List<object>();
                foreach (var item in Window.SupportedLabelFormats)
                {
                    results.Add(new { Type = item, Display = LabelFormatDesciption[(int)item] });
                }
                return results;
            }
        }
    }
}
