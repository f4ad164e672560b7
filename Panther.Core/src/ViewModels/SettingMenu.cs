
namespace Panther.Core.ViewModels
    {
        /// <summary>
        ///     The setting menu class.
        /// </summary>
        public class SettingMenu
        {
            /// <summary>
            ///     Gets or sets the type of setting.
            /// </summary>
            public SettingTypes SettingType { get; set; }


            /// <summary>
            ///     Gets or sets the setting menu text.
            /// </summary>
            public string Text { get; set; }
        }
    }
