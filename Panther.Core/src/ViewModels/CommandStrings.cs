namespace Panther.Core.ViewModels
{
    /// <summary>
    /// Command names shared by view models and the views that bind to them.
    /// </summary>
    public static class CommandStrings
    {
        public const string GoHelp = nameof(GoHelp);
        public const string ChooseResolution = nameof(ChooseResolution);
    }
}
