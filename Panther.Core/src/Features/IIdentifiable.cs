namespace Panther.Core.Features
{
    /// <summary>
    /// Interface to identify a class with a Unique ID.
    /// </summary>
    public interface IIdentifiable
    {
        /// <summary>
        /// Static abstract: each implementing type supplies its own ID, reached through a generic
        /// type constraint.
        /// </summary>
        static abstract Identity ID { get; }
    }
}
