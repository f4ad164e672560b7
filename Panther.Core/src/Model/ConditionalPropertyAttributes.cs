/*
 * Defines property attributes for device and XML handling: predicate attributes built on
 * ConditionalProperty, one value-match attribute, and marker attributes with no data. Each
 * predicate attribute stores a delegate taking the object, the property's PropertyInfo and its
 * value. Its Evalutate forwards to that delegate.
 */
using System;
using System.Reflection;

namespace Panther.Core.Model
{
	[AttributeUsage(
         AttributeTargets.Property,
         AllowMultiple = true,
         Inherited = true)]
	public class ConditionalProperty : Attribute
	{
		public Func<Object, PropertyInfo, object, bool> Condition { get; private set; }

		public ConditionalProperty(Func<Object, PropertyInfo, object, bool> condition)
		{
			Condition = condition;
		}

		public virtual bool Evalutate(Object obj, PropertyInfo pInfo, object pValue)
		{
			return Condition(obj, pInfo, pValue);
		}
	}

	/// <summary>
	/// It declares no AttributeUsage of its own, so it inherits the base attribute's property-only,
	/// multi-use settings.
	/// </summary>
	public class DeviceConditionalIgnoreProperty : ConditionalProperty
	{
		public DeviceConditionalIgnoreProperty(Func<Object, PropertyInfo, object, bool> condition) : base(condition)
		{
		}
	}

	public class XmlConditionalIgnoreProperty : ConditionalProperty
	{
		public XmlConditionalIgnoreProperty(Func<Object, PropertyInfo, object, bool> condition) : base(condition)
		{
		}
	}

	[AttributeUsage(
		AttributeTargets.Property,
		AllowMultiple = true,
		Inherited = true)]
	public class DeviceConditionalReadOnlyProperty : ConditionalProperty
	{
		public DeviceConditionalReadOnlyProperty(Func<Object, PropertyInfo, object, bool> condition) : base(condition)
		{
		}
	}

	[AttributeUsage(
		AttributeTargets.Property,
		AllowMultiple = true,
		Inherited = true)]
	public class DeviceIgnorePropertyIf : Attribute
	{
		public Object Value { get; private set; }

		public DeviceIgnorePropertyIf(Object value)
		{
			Value = value;
		}

		public virtual bool Evalutate(Object obj)
		{
			// True when obj equals Value by Value's Equals; a null Value matches only a null obj.
			// For example, a boxed int 0 matches obj 0 but not 0L, since Int32.Equals rejects a
			// long.
			if(!(Value?.Equals(obj) ?? (obj == null)))
			{
				return false;
			}

			return true;
		}
	}

	[AttributeUsage(
		AttributeTargets.Property,
		AllowMultiple = true,
		Inherited = true)]
	public class DeviceWriteOnlyPropertyAttribute : Attribute
	{
		public DeviceWriteOnlyPropertyAttribute()
		{

		}
	}

	[AttributeUsage(
		 AttributeTargets.Property,
		 AllowMultiple = true,
		 Inherited = true)]
	public class DeviceReadOnlyPropertyAttribute : Attribute
	{
		public DeviceReadOnlyPropertyAttribute()
		{

		}
	}

	[AttributeUsage(
	AttributeTargets.Property,
	AllowMultiple = true,
	Inherited = true)]
	public class InternalOnlyPropertyAttribute : Attribute
	{
		public InternalOnlyPropertyAttribute()
		{

		}
	}
}
