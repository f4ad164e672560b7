/*
 * Exposes both constructor shapes of the generic async command, forwarding every argument
 * unchanged to the base class.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Commands;

namespace Cirrious.MvvmCross.ViewModels
{
	public class MvxAsyncCommand2<T>
		: MvxAsyncCommand<T>
	{
		public MvxAsyncCommand2(Func<T, Task> execute,
							   Func<T, bool> canExecute = null,
							   bool allowConcurrentExecutions = false)
			: base(execute, canExecute, allowConcurrentExecutions)
		{
		}

		/// <summary>
		/// Overload for execute delegates that also receive a CancellationToken alongside the
		/// command parameter.
		/// </summary>
		public MvxAsyncCommand2(Func<T, CancellationToken, Task> execute,
							   Func<T, bool> canExecute = null,
							   bool allowConcurrentExecutions = false)
			: base(execute, canExecute, allowConcurrentExecutions)
		{
		}
	}
}
