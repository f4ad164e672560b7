namespace Panther.Core.Model
{
    /// <summary>
    /// The layout of outputs that are on none (Layout.NoLayout): number 0, named NULL.
    /// </summary>
    public class NoLayout : Layout
    {
        public override string FullName
        {
            get => NULL;
            set { }
        }
    }
}
