/*
 * Base for states. EnterAsync and ExitAsync trace the change and then call the OnEnterAsync and
 * OnExitAsync hooks, which do nothing unless a subclass overrides them.
 */
using System;
using System.Threading.Tasks;

namespace Panther.Core.Contexts
{
	public abstract class StateBase
	{
		const string LogTag = "sb";

		public async Task EnterAsync()
		{
			MvvmCross.MvxOldLog.TaggedTrace(LogTag, $"Entering State {this}.");
			await OnEnterAsync();
		}

		protected virtual async Task OnEnterAsync()
		{

		}

		public async Task ExitAsync()
		{
			MvvmCross.MvxOldLog.TaggedTrace(LogTag, $"Exiting State {this}.");
			await OnExitAsync();

		}

		protected virtual async Task OnExitAsync()
		{

		}

		public override string ToString()
		{
			return GetType().Name;
		}
	}
}
