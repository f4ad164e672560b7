// Stand-in for MvvmCross (not served by the package registry here): marks a view-model method that the
// command collection builder turns into a named command.
namespace MvvmCross.Commands
{
    [AttributeUsage(AttributeTargets.Method)]
    public class MvxCommandAttribute : Attribute
    {
        /// <param name="commandName">The command's name; the method's name when null.</param>
        /// <param name="canExecutePropertyName">The bool property gating the command; "Can" + the command name when null.</param>
        public MvxCommandAttribute(string commandName = null, string canExecutePropertyName = null)
        {
            CommandName = commandName;
            CanExecutePropertyName = canExecutePropertyName;
        }

        public string CommandName { get; set; }

        public string CanExecutePropertyName { get; set; }
    }
}
