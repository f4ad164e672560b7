using System;
using System.Reflection;

namespace Panther.Core.Helpers
{
    /// <summary>
    /// Switches for debugging aids, set from files at start or from the console.
    /// </summary>
    public static class DebugHelper
    {
        public class DebugOptions
        {
            public bool ShowSnapLines { get; set; }

            public bool SaveConsoleLogDebug { get; set; }

            public bool ShowTools { get; set; }
        }

        public static DebugOptions Options { get; } = new DebugOptions();

        /// <summary>
        /// Runs a console debug command "option on|off", e.g. "ShowSnapLines on"; returns false for
        /// anything else.
        /// </summary>
        public static bool Process(string command)
        {
            var parts = command?.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts?.Length != 2)
                return false;

            var option = typeof(DebugOptions).GetProperty(parts[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (option == null || (parts[1] != "on" && parts[1] != "off"))
                return false;

            option.SetValue(Options, parts[1] == "on");
            return true;
        }
    }
}
