/*
 * Two power states, Resume and Suspend; Resume is the default value.
 */
namespace Panther.Core.Services
{
    public enum PowerModes
    {
        Resume,
        Suspend
    }
}
