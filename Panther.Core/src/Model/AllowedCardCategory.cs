using System;

namespace Panther.Core.Model
{
    /// <summary>
    /// FlagsAttribute to define the type of card connectors allowed. e.g. IPcP M4K-I is an Input, IPcP M4K-O is an Output, and IPcP M4K-IO is both Input & Output
    /// </summary>
    [Flags]
    public enum AllowedCardCategory
    {
        /// <summary>
        /// Flags can be combined: Input | Output = 3 means a card with both.
        /// </summary>
        None = 0,
        Input = 1,
        Output = 2,
        Input_HB = 4
    }
}
