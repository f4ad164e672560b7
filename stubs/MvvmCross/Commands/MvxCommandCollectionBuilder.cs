// Stand-in for MvvmCross (not served by the package registry here): turns a view model's [MvxCommand]
// methods (and those of attributes derived from it) into a command collection.
using System.Reflection;

namespace MvvmCross.Commands
{
    public class MvxCommandCollectionBuilder
    {
        public const string CanExecutePrefix = "Can";

        private const BindingFlags MemberFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public virtual IMvxCommandCollection BuildCollectionFor(object owner)
        {
            var collection = new MvxCommandCollection(owner);

            foreach (var method in owner.GetType().GetMethods(MemberFlags))
            {
                var attribute = method.GetCustomAttribute<MvxCommandAttribute>(true);
                if (attribute == null)
                    continue;

                var parameterCount = method.GetParameters().Length;
                if (parameterCount > 1)
                    throw new InvalidOperationException($"Command method {method.DeclaringType?.Name}.{method.Name} takes more than one parameter");

                CreateCommand(owner, collection, method, CommandName(method), parameterCount == 1);
            }

            return collection;
        }

        protected virtual void CreateCommand(object owner, MvxCommandCollection collection, MethodInfo commandMethod, string commandName,
            bool hasParameter)
        {
            var canExecutePropertyInfo = CanExecutePropertyInfo(owner.GetType(), commandMethod);
            IMvxCommandBuilder commandBuilder = hasParameter
                ? new MvxParameterizedCommandBuilder(commandMethod, canExecutePropertyInfo)
                : new MvxCommandBuilder(commandMethod, canExecutePropertyInfo);

            collection.Add(commandBuilder.ToCommand(owner), commandName, commandBuilder.CanExecutePropertyName);
        }

        /// <summary>
        /// The bool property named in the attribute, else "Can" + the command name; null when there is
        /// none by convention. A property named in the attribute must exist.
        /// </summary>
        protected virtual PropertyInfo CanExecutePropertyInfo(Type type, MethodInfo commandMethod)
        {
            var attribute = commandMethod.GetCustomAttribute<MvxCommandAttribute>(true);
            var named = attribute?.CanExecutePropertyName;
            var propertyName = named ?? CanExecutePrefix + CommandName(commandMethod);

            var property = type.GetProperties(MemberFlags)
                .FirstOrDefault(p => p.Name == propertyName && p.PropertyType == typeof(bool) && p.CanRead);

            if (property == null && named != null)
                throw new InvalidOperationException($"Can-execute property {type.Name}.{named} of command method {commandMethod.Name} not found");

            return property;
        }

        private static string CommandName(MethodInfo method)
        {
            return method.GetCustomAttribute<MvxCommandAttribute>(true)?.CommandName ?? method.Name;
        }
    }

    public interface IMvxCommandBuilder
    {
        string CanExecutePropertyName { get; }

        IMvxCommand ToCommand(object owner);
    }

    public abstract class MvxBaseCommandBuilder : IMvxCommandBuilder
    {
        protected MvxBaseCommandBuilder(MethodInfo executeMethodInfo, PropertyInfo canExecutePropertyInfo)
        {
            ExecuteMethodInfo = executeMethodInfo;
            CanExecutePropertyInfo = canExecutePropertyInfo;
        }

        protected MethodInfo ExecuteMethodInfo { get; private set; }

        protected PropertyInfo CanExecutePropertyInfo { get; private set; }

        public string CanExecutePropertyName => CanExecutePropertyInfo?.Name;

        public abstract IMvxCommand ToCommand(object owner);
    }

    public class MvxCommandBuilder : MvxBaseCommandBuilder
    {
        public MvxCommandBuilder(MethodInfo executeMethodInfo, PropertyInfo canExecutePropertyInfo)
            : base(executeMethodInfo, canExecutePropertyInfo)
        {
        }

        public override IMvxCommand ToCommand(object owner)
        {
            Action execute = () => ExecuteMethodInfo.Invoke(owner, BindingFlags.DoNotWrapExceptions, null, null, null);
            Func<bool> canExecute = null;
            if (CanExecutePropertyInfo != null)
                canExecute = () => (bool)CanExecutePropertyInfo.GetValue(owner, null);

            return new MvxCommand(execute, canExecute);
        }
    }

    public class MvxParameterizedCommandBuilder : MvxBaseCommandBuilder
    {
        public MvxParameterizedCommandBuilder(MethodInfo executeMethodInfo, PropertyInfo canExecutePropertyInfo)
            : base(executeMethodInfo, canExecutePropertyInfo)
        {
        }

        public override IMvxCommand ToCommand(object owner)
        {
            Action<object> execute = parameter => ExecuteMethodInfo.Invoke(owner, BindingFlags.DoNotWrapExceptions, null, new[] { parameter }, null);
            Func<object, bool> canExecute = null;
            if (CanExecutePropertyInfo != null)
                canExecute = ignored => (bool)CanExecutePropertyInfo.GetValue(owner, null);

            return new MvxCommand<object>(execute, canExecute);
        }
    }
}
