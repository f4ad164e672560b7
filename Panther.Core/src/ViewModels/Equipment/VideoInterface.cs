namespace Panther.Core.ViewModels.Equipment
{
    /// <summary>
    /// The supported video interface types.
    /// </summary>
    public enum VideoInterface
    {
        /// <summary>HDMI protocol.</summary>
        HDMI,

        /// <summary>SDI protocol.</summary>
        SDI
    }
}
