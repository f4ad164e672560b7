namespace Panther.Core.Model
{
    public static class OutputMemoryStatusExtensions
    {
        /// <summary>
        /// True for LOW and FULL.
        /// </summary>
        public static bool NotOk(this OutputMemoryStatus status) => status != OutputMemoryStatus.OK;
    }
}
