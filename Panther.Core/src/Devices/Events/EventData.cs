/*
 * Holds an event's key, a changeable property value and a debouncer; the key and debouncer are
 * fixed at construction.
 */
using System;

using Panther.Core.Helpers;

namespace Panther.Core.Devices.Events
{
	public class EventData
	{
		public String EventKey { get; }
		public String PropertyValue { get; set; }
		public AsyncKeepAlive Debouncer { get; }

		public EventData(String eventName, String propertyValue)
		{
			EventKey = eventName;
			PropertyValue = propertyValue;
			Debouncer = new AsyncKeepAlive(300);
		}
	}
}
