/*
 * Declares an empty marker interface with no members; ObHDMI4K2InputCard implements it.
 */
namespace Panther.Core.Model
{
    public interface IVPS10SupportCard
    {
    }
}
