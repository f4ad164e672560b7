/*
 * Receives mouse move, press and release, each with the pointer position and a separate offset
 * pair.
 */
namespace Panther.Core.Behaviors
{
    public interface IMouseInput
    {
        void MouseMove(double mouseX, double mouseY, double offsetX, double offsetY);
        void MouseDown(double mouseX, double mouseY, double offsetX, double offsetY);
        void MouseUp(double mouseX, double mouseY, double offsetX, double offsetY);
    }
}
