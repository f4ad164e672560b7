/*
 * Kiosk contract: reads a property by key and checks an exit password.
 */
namespace Panther.Core.Services
{
    public interface IKioskSerivce
    {
        string GetProperty(string v);

        bool ValidateExitPassword(string password);
    }
}
