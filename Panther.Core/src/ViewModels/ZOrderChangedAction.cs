namespace Panther.Core.ViewModels
{
    /// <summary>
    /// Describes the different actions that can influence Z-order
    /// </summary>
    public enum ZOrderChangedAction
    {
        /// <summary>
        /// Bring to font.
        /// </summary>
        BringToFront, 

        /// <summary>
        /// Send back to the back.
        /// </summary>
        SendToBack, 

        /// <summary>
        /// Bring on layer up.
        /// </summary>
        BringForwards, 

        /// <summary>
        /// Bring one layer back.
        /// </summary>
        SendBackwards
    }
}
