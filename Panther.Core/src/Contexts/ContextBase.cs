/*
 * Drives a small state machine: a context holds one current state of type T and moves between
 * states by exiting the old one, storing the new one and entering it. Every change notifies all
 * bindings and publishes a ContextStateChangedMesssage through the injected messenger.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Panther.Core.Helpers;
using Panther.Core.Extensions;
using Panther.Core.MVVM;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using System.Runtime.CompilerServices;
using MvvmCross.IoC;

namespace Panther.Core.Contexts
{
	public class ContextStateChangedMesssage : MvxMessage
	{
		public ContextStateChangedMesssage(object sender) : base(sender)
		{

		}
	}

	public abstract class ContextBase<T> : ObservableObject where T : StateBase
	{
		[MvxInject] public IMvxMessenger Messenger { get; set; }

		protected AsyncLock _transitioning = new AsyncLock();

		public string Name { get; set; }

		T _state;
		public T State 
		{
			get => _state;
			// Private, so states change only through the transition methods below. Bindings are
			// notified first, then the message goes out if a messenger was injected.
			private set
			{
				_state = value;
				RaiseAllPropertiesChanged();
				Messenger?.Publish(new ContextStateChangedMesssage(this));
			}
		}

		public void ChangeState(T newState, [CallerMemberName] string eventName = null)
		{
			// Starts the transition without awaiting it, so the caller carries on before the exit
			// and enter steps finish.
			ChangeStateAsync(newState, eventName).Forget();
		}

		public async Task ChangeStateAsync(T newState, [CallerMemberName] string eventName = null)
		{
			// The whole exit, set and enter sequence runs inside _transitioning's lock.
			using (await _transitioning.LockAsync())
			{
				await TranitionToStateAsync(newState, eventName);
			}
		}

		const string LogTag = "cb";
		/// <summary>
		/// A failing ExitAsync is logged and swallowed, so the new state is still set. An exception
		/// from EnterAsync reaches the caller after State has already been replaced.
		/// </summary>
		private async Task TranitionToStateAsync(T newState, string eventName)
		{
			MvxOldLog.TaggedTrace(LogTag, $"{eventName} changing State from [{Name}].{State} to {newState}.");
			if (State != null)
			{
				try
				{
					await State.ExitAsync();
				}
				catch (Exception ex)
				{
					MvxOldLog.Error($"{eventName}.[{Name}].{State}.ExitAsync() failed", ex);
				}
			}

			State = newState;
			if (State != null)
			{
				await State.EnterAsync();
			}
		}
	}
}
