namespace Panther.Core.Model
{
    /// <summary>
    /// No resolution (Resolution.NullResolution): no timings, named NULL.
    /// </summary>
    public class NullResolution : Resolution
    {
        public override string FullName => NULL;
    }
}
