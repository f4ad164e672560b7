/*
 * Defines an exception type with the three usual constructors, each passing its message and inner
 * exception straight to Exception.
 */
using System;

namespace Panther.Core.Devices.Controllers
{
	public class MigrationReducedWindowQualityException : Exception
	{
		public MigrationReducedWindowQualityException()
		{
		}

		public MigrationReducedWindowQualityException(String message) : base(message)
		{
		}

		public MigrationReducedWindowQualityException(String message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
