/*
 * Event arguments for state events; they carry no extra data.
 */
using System;

namespace Panther.Core.Contexts
{
	public class StateEventArgs : EventArgs
	{
		public StateEventArgs()
		{
		}
	}
}
