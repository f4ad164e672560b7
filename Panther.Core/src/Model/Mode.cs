/*
 * Defines the two values a Mode can take: Normal and Overview.
 */
namespace Panther.Core.Model
{
    public enum Mode { Normal, Overview }
}
