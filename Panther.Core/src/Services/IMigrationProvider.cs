/*
 * Migration contract with only an Initialise and a CleanUp call.
 */
namespace Panther.Core.Services
{
    public interface IMigrationProvider
    {
        void Initialise();

        void CleanUp();
    }
}
