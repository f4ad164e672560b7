/*
 * Output card data type that adds nothing to TemperatureCardData.
 */
namespace Panther.Core.Model
{
    public class VWP2OutputCardData : TemperatureCardData
    {
    }
}
