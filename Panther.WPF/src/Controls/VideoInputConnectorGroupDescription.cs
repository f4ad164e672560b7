/*
 * Groups items under "Please select source" when they are IWindowSource and under an empty name
 * otherwise.
 */
using Panther.Core.Model;
using System.ComponentModel;
using System.Globalization;

namespace Panther.WPF.Controls;

public sealed class VideoInputConnectorGroupDescription : GroupDescription
{
    public override object GroupNameFromItem( object item, int level, CultureInfo culture )
    {
        return item is not IWindowSource
            ? ""
            : "Please select source";
    }

}
