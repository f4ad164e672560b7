/*
 * Holds x and y deltas and a new left and top position, all set in the constructor. The private
 * setters keep outside code from changing them.
 */
namespace Panther.Core.Services
{
    public class EditorItemDistanceInfo
    {
        public EditorItemDistanceInfo(int xDelta, int yDelta, int newLeft, int newTop)
        {
            XDelta = xDelta;
            YDelta = yDelta;
            NewLeft = newLeft;
            NewTop = newTop;
        }
        public int XDelta { get; private set; }
        public int YDelta { get; private set; }
        public int NewLeft { get; private set; }
        public int NewTop { get; private set; }
    }
}
