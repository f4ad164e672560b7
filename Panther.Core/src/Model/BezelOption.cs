namespace Panther.Core.Model
{
    public enum BezelOption
    {
        /// <summary>
        /// When sharing a window across bezels, window is split into windowlets 
        /// 
        /// Default
        /// </summary>
        Split,

        /// <summary>
        /// A single window is seperated in bezels by adjusting the bezel width - windows can be resized across bezels
        /// </summary>
        Obscure,

        /// <summary>
        /// Window across multiple bezels - no resize, user dirven movements
        /// </summary>
        Moveable,

        /// <summary>
        /// Window across multiple bezels - no resize, cannot be moved
        /// </summary>
        Immoveable
    }
}
