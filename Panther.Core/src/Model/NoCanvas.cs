namespace Panther.Core.Model
{
    /// <summary>
    /// The canvas of windows and layouts that are on none (Canvas.NoCanvas): number 0, named NULL.
    /// </summary>
    public class NoCanvas : Canvas
    {
        public override string FullName
        {
            get => NULL;
            set { }
        }
    }
}
