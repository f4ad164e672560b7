using MvvmCross.Commands;

namespace Panther.Core.ViewModels
{
    /// <summary>
    /// Marks a view-model method that BaseViewModel turns into a named command: the name defaults
    /// to the method's, and the command can execute while the named bool property (by default
    /// "Can" + the name, when there is one) is true.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class WCCommandAttribute : MvxCommandAttribute
    {
        public WCCommandAttribute(string commandName = null, string canExecutePropertyName = null)
            : base(commandName, canExecutePropertyName)
        {
        }
    }
}
