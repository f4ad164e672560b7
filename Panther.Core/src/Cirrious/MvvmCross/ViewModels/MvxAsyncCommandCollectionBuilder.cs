/*
 * Turns a command method found on an owner object into a command and registers it in a collection.
 * The method's return type picks async or synchronous wrapping, and whether it takes a parameter
 * picks the parameterized variant, giving four builders. Each builder binds the owner into
 * reflection-based delegates, plus an optional can-execute delegate that reads a bool property on
 * the owner.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Commands;
using System.Reflection;

namespace Cirrious.MvvmCross.ViewModels
{
    public class MvxAsyncCommandCollectionBuilder : MvxCommandCollectionBuilder
    {
        protected override void CreateCommand(object owner, MvxCommandCollection collection, MethodInfo commandMethod, string commandName,
            bool hasParameter)
        {
            var canExecutPropertyInfo = CanExecutePropertyInfo(owner.GetType(), commandMethod);
            IMvxCommandBuilder commandBuilder;

            // Because this checks assignability, any Task-derived return type such as Task<int>
            // takes the async path, while void or other return types fall through to the
            // synchronous builders.
            if (typeof(Task).GetTypeInfo().IsAssignableFrom(commandMethod.ReturnParameter.ParameterType.GetTypeInfo()))
            {

                if (!hasParameter)
                { 
                    commandBuilder = new
                        MvxAsyncCommandBuilder(commandMethod, canExecutPropertyInfo);
                }
                else
                {
                    commandBuilder = new
                        MvxAsyncParameterizedCommandBuilder(commandMethod, canExecutPropertyInfo);
                }
            }
            else
            {

                if (!hasParameter)
                {
                    commandBuilder = new
                        MvxCommandBuilder(commandMethod, canExecutPropertyInfo);
                }
                else
                {
                    commandBuilder = new
                        MvxParameterizedCommandBuilder(commandMethod, canExecutPropertyInfo);
                }
            }
            
            // The builder's can-execute property name, looked up before branching, is stored with
            // the command under its name.
            var command = commandBuilder.ToCommand(owner);
            collection.Add(command, commandName, commandBuilder.CanExecutePropertyName);
        }

        public class MvxAsyncCommandBuilder : MvxBaseCommandBuilder
        {
            public MvxAsyncCommandBuilder(MethodInfo executeMethodInfo, PropertyInfo canExecutePropertyInfo)
                : base(executeMethodInfo, canExecutePropertyInfo)
            {

            }

            public override IMvxCommand ToCommand(object owner)
            {
                // An empty argument array is passed, so this builder fits only methods with no
                // parameters, and the returned value is cast to Task.
                Func<Task> execute = () => (Task)ExecuteMethodInfo.Invoke(owner, new object[0]);
                Func<bool> canExecute = null;

                // Without a can-execute property the delegate stays null and is handed to the
                // command as null.
                if (CanExecutePropertyInfo != null)
                    canExecute = () => (bool)CanExecutePropertyInfo.GetValue(owner, null);

                return new MvxAsyncCommand(execute, canExecute);
            }
        }

        public class MvxAsyncParameterizedCommandBuilder : MvxBaseCommandBuilder
        {
            public MvxAsyncParameterizedCommandBuilder(MethodInfo executeMethodInfo, PropertyInfo canExecutePropertyInfo)
                : base(executeMethodInfo, canExecutePropertyInfo)
            {

            }

            public override IMvxCommand ToCommand(object owner)
            {
                // The command parameter is forwarded, untyped, as the method's single argument.
                Func<object, Task> execute = (obj) => (Task)ExecuteMethodInfo.Invoke(owner, new[] { obj });
                Func<object, bool> canExecute = null;

                // The command parameter is ignored here, so availability depends only on the
                // owner's property value.
                if (CanExecutePropertyInfo != null)
                    canExecute = (ignored) => (bool)CanExecutePropertyInfo.GetValue(owner, null);

                return new MvxAsyncCommand2<object>(execute, canExecute);
            }
        }
    }
}
