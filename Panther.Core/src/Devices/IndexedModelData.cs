namespace Panther.Core.Devices
{
    /// <summary>
    /// The configuration and number of a numbered model item, handed to ObjectCreator: they go to
    /// the item's Create(configuration, number), or to its Configuration and Number properties.
    /// </summary>
    public class IndexedModelData<TConfiguration, TNumber>
    {
        public IndexedModelData(TConfiguration configuration, TNumber number)
        {
            Configuration = configuration;
            Number = number;
        }

        public TConfiguration Configuration { get; }

        public TNumber Number { get; }
    }
}
