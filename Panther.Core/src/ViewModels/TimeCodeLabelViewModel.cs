/*
 * View model for a text label that shows a date and time code. The code is built from a chosen
 * date format, time format and delimiters held in a TimeCodeDateTime. On creation the view model
 * parses the label's stored format, subscribes to its changes and picks the matching format
 * entries. Each later change to the time code rewrites the label's format string, refreshes the
 * displayed text and widens the label to fit. CreateLabel resizes the device window through the
 * label manager from the window's height-to-width ratio, and dispose removes the handler.
 */
using Panther.Core.Labels.Model;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Services;
using System.Collections.Generic;
using System.Linq;

namespace Panther.Core.ViewModels
{
    public class TimeCodeLabelViewModel : TextLabelViewModel
    {
        public TimeCodeDateTime TimeCodeDateTime { get; set; } = new TimeCodeDateTime();
        public override string IconString => "\uE02F";
        public override string ToolTip => "Timecode label";

        public override LabelType LabelType => LabelType.TimeCode;
        private string _labelText;
        protected override string DefaultLabelName => "TimecodeLabel";

        public override double MinContentHeight => 16;

        public override double MinContentWidth => 32;

        public override string LabelText
        {
            // The displayed text always comes from the time code. The setter only stores into a
            // field that the getter does not read.
            get => $"{TimeCodeDateTime}";
            set => SetProperty(ref _labelText, value);
        }

        public override bool HasErrors => TimeCodeDateTime.HasErrors;

        public override void CreateLabel(Window window, int canvasPointX, int canvasPointY)
        {
            base.CreateLabel(window, canvasPointX, canvasPointY);
            // The ratio is height over width before resizing, e.g. a window 32 wide and 16 high
            // passes 0.5.
            var newSize = LabelManagerProvider.GetTimeCodeLabelWindowSize((double)window.Height / window.Width);
            window.Height = newSize.height;
            window.Width = newSize.width;
            Label.DateTimeFormat = TimeCodeDateTime.ToDateTimeFormat();
        }

        protected override void OnCreate()
        {
            base.OnCreate();
            // This replaces the default time code with one parsed from the label. The subscription
            // therefore has to come after this assignment to reach the object in use.
            TimeCodeDateTime = TimeCodeDateTime.FromString(Label.DateTimeFormat);
            TimeCodeDateTime.PropertyChanged += TimeCodeDateTime_PropertyChanged;
            // A stored part that matches no entry falls back to the first list entry. Setting
            // these writes the chosen format back into the time code's date and time parts.
            SelectedDateFormat = DateFormats.FirstOrDefault(dt => dt.Format == TimeCodeDateTime.DatePart) ?? DateFormats.First();
            SelectedTimeFormat = TimeFormats.FirstOrDefault(dt => dt.Format == TimeCodeDateTime.TimePart) ?? TimeFormats.First();
            // Height is fixed at 16, the same as the minimum content height.
            Height = 16;
        }

        protected override void OnAddLabelToCanvas(object location)
        {
            // The location is dropped, so the base always receives null for a timecode label.
            base.OnAddLabelToCanvas(null);
        }

        protected override void OnDisposeManaged()
        {
            // Detaches the handler subscribed in OnCreate so the time code stops calling into a
            // disposed view model.
            TimeCodeDateTime.PropertyChanged -= TimeCodeDateTime_PropertyChanged;
        }

        private void TimeCodeDateTime_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(() => LabelText);
            Label.DateTimeFormat = TimeCodeDateTime.ToDateTimeFormat();
            // Width is 16 per character with a floor of 32, e.g. 8 characters give 128 and 1
            // character gives 32.
            Width = System.Math.Max(TimeCodeDateTime.NumberOfCharacters * 16, MinContentWidth);
        }

        /// <summary>
        /// Both lists are rebuilt on every read, so entries have to be matched by Format rather
        /// than by instance, as OnCreate does.
        /// </summary>
        public List<DateTimeFormat> DateFormats => new List<DateTimeFormat>()
        {
            new DateTimeFormat("yyyy MM dd", "Display date as year (4), month (2), day (2)", "2025 09 23"),
            new DateTimeFormat("yy MM dd", "Display date as year (2-digit), month (2-digit), day (2-digit)", "25 09 23"),
            new DateTimeFormat("dd MM yy", "Display date as day (2-digit), month (2-digit), year (2-digit)", "23 09 25"),
            new DateTimeFormat("dd MM yyyy", "Display date as day (2-digit), month (2-digit), year (4-digit)", "23 09 2025"),
            new DateTimeFormat("MM dd yyyy", "Display date as month (2-digit), day (2-digit), year (4-digit)", "09 23 2025"),
            new DateTimeFormat("yy MMM dd", "Display date as year (2-digit), month (3-digit), day (2-digit)", "25 SEP 23"),
            new DateTimeFormat("yyyy MMM dd", "Display date as year (4-digit), month (3-digit), day (2-digit)", "2025 SEP 23"),
            new DateTimeFormat("dd MMM yy", "Display date as day (2-digit), month (3-digit), year (2-digit)", "23 SEP 25"),
            new DateTimeFormat("dd MMM yyyy", "Display date as day (2-digit), month (3-digit), year (4-digit)", "23 SEP 2025"),
            new DateTimeFormat("MMM dd yy", "Display date as month (3-digit), day (2-digit), year (2-digit)", "SEP 23 25"),
            new DateTimeFormat("MMM dd yyyy", "Display date as month (3-digit), day (2-digit), year (4-digit)", "SEP 23 2025")
        };
        public List<DateTimeFormat> TimeFormats => new List<DateTimeFormat>()
        {
            new DateTimeFormat("HH mm ss", "Display time as hours (24-hour), minutes, seconds", "22 25 36"),
            new DateTimeFormat("hh mm ss", "Display time as hours (12-hour), minutes, seconds", "10 25 36 pm")
        };

        public List<string> SupportedDelimiterCharacters => TimeCodeDateTime.SupportedDelimiterCharacters;

        private DateTimeFormat _selectedDateFormat;
        public DateTimeFormat SelectedDateFormat
        {
            get => _selectedDateFormat;
            set
            {
                // The setter dereferences the value, so assigning null throws. The time code part
                // is written even when SetProperty saw no change.
                SetProperty(ref _selectedDateFormat, value);
                TimeCodeDateTime.DatePart = _selectedDateFormat.Format;
            }
        }

        private DateTimeFormat _selectedTimeFormat;
        public DateTimeFormat SelectedTimeFormat
        {
            get => _selectedTimeFormat;
            set
            {
                SetProperty(ref _selectedTimeFormat, value);
                TimeCodeDateTime.TimePart = _selectedTimeFormat.Format;
            }
        }

        public override string ToString()
        {
            return "Timecode label";
        }
    }
}
