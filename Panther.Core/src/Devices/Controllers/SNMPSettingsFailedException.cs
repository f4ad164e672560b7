using Panther.Core.Messaging.Errors;
using System;
using System.Collections.Generic;

namespace Panther.Core.Devices.Controllers
{
	/// <summary>
	/// Class representing an exception thrown when changing the SNMP settings fails.
	/// </summary>
	public class SNMPSettingsFailedException : Exception
	{
		/// <summary>
		///	The errors that could have occurred when changing the SNMP settings.
		/// </summary>
		public List<IError> Errors { get; private set; }

		/// <summary>
		/// Errors is kept as given; it holds the error list of the message that failed.
		/// </summary>
		public SNMPSettingsFailedException(List<IError> errors)
		{
			Errors = errors;
		}
	}
}
