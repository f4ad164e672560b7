using System;

namespace Panther.Core.MVVM
{
    //
    // Summary:
    //     Defines flags that can be combined by using a bitwise operation to represent
    //     keyboard modifier keys.
    [Flags]
    public enum ModifierKeys
    {
        //
        // Summary:
        //     No modifiers are pressed.
        None = 0,
        //
        // Summary:
        //     The ALT key.
        Alt = 1,
        //
        // Summary:
        //     The CTRL key.
        Control = 2,
        //
        // Summary:
        //     The SHIFT key.
        Shift = 4,
        //
        // Summary:
        //     The left Windows logo key on the Microsoft Natural Ergonomic keyboard.
        Windows = 8
    }

}
