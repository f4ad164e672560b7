namespace Panther.Core.ViewModels
{
    /// <summary>
    /// Defines the key actions for the wall.
    /// </summary>
    public enum WallKeyHandler
    {
        /// <summary>
        /// Left key.
        /// </summary>
        Left, 

        /// <summary>
        /// Right key.
        /// </summary>
        Right, 

        /// <summary>
        /// Up key.
        /// </summary>
        Up, 

        /// <summary>
        /// Down key.
        /// </summary>
        Down, 

        /// <summary>
        /// Delete key.
        /// </summary>
        Delete
    }
}
