namespace Panther.Core.Model
{
    /// <summary>
    /// Card data of the VWP2 cards, which report their temperatures.
    /// </summary>
    public class TemperatureCardData : Carddata
    {
    }
}
