using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Devices.Checkers;
using Panther.Core.Devices.CustomTypeConverters;
using Panther.Core.Extensions;
using Panther.Core.Helpers;
using Panther.Core.MVVM;
using Panther.Core.Providers;
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;


namespace Panther.Core.Model
{
    /// <summary>
    /// Base for device models: stores values by property name, exposes Alias with fallback to
    /// FullName, and converts properties to and from strings for XML.
    /// </summary>
    public abstract class DeviceModel : MvxModel, IXmlable, IXmlableOverride, IAliasable, IVPDevice
    {
        #region Strings

        public static string Unassigned = "<Unassigned>";
        public static string MoreData = "<...>";
        public static string NoValue = "<No Value>";
        public static string EmptyList = "<Empty>";
        public static string NULL = "NULL";
        public static string FaultySensor = "<faulty sensor>";

        public static readonly NoParent NoParent = new();
        #endregion

        /// <summary>
        /// Tag used when logging deserialisation failures.
        /// </summary>
        const string LogTag = "cb";//deviceModel

        public DeviceModel()
        {
            // Events off so setting the defaults raises no change notifications.
            RaiseEvents = false;
            // NULL as the stored alias means no alias is set, and readers fall back to FullName.
            SetValue(NULL, nameof(Alias), Operation.DefaultValue);
            SetValue(NULL, nameof(FullName), Operation.DefaultValue);
            RaiseEvents = true;
        }

        #region Essentials

        [SerializationOrder(0)]
        public virtual string FullName
        {
            get { return (string)GetValue(nameof(FullName)); }
            set
            {
                // While no alias is set, the shown alias is FullName, so alias bindings must
                // refresh when FullName changes.
                if (SetValue(value, nameof(FullName)) && ActualAlias == NULL) //not using Alias at all
                {
                    RaisePropertyChanged(nameof(Alias));
                    RaisePropertyChanged(nameof(ActualAlias));
                    RaisePropertyChanged(nameof(AliasText));
                }
            }
        }

        /// <summary>
        /// Holds a rejected alias for exactly one read so the UI shows what was entered.
        /// </summary>
        string? _notValidAlias;

        [DoNotResetProperty] //so we don't lose the value if the device is set for a layout which doesn't apply (video at the moment)
        [SerializationOrder(1)]
        [PropertyTypeConverter(typeof(AliasNullTypeConverter))]
        public virtual string Alias
        {
            get
            {
                //feels MvvmCross is resetting value after set to something
                //and we are catching this here again to make sure we bind the passed in value to the UI
                //handled in Equals() and SetValue()
                if (_notValidAlias is not null)
                {
                    // Consumed on read: the next read returns the stored alias again.
                    var returnValue = _notValidAlias;
                    _notValidAlias = null;
                    return returnValue;
                }

                // Any earlier alias error is cleared once a normal read happens.
                RemoveError(nameof(Alias));

                var val = (string)GetValue(nameof(Alias));
                // An unset alias reads as FullName.
                return val == NULL ? FullName : val;
            }
            set
            {
                // Assigning NULL stores FullName as the alias.
                if (value == NULL) { value = FullName; }

                // A true result from the checker means the value is rejected; the stored alias
                // stays unchanged and an error is raised.
                if (ValidateAlias(value, out var errorMessage))
                {
                    _notValidAlias = value; //remember it
                    AddError(errorMessage, nameof(Alias));
                    return;
                }

                // Cleared so a stale rejected value is not returned by the next read.
                _notValidAlias = null; //do not interfere with normal Alias setter
                if (SetValue(value, nameof(Alias)))
                {
                    RaisePropertyChanged(nameof(ActualAlias));
                    //to make sure [Panther.EditableIconTextBlock] can work with this
                    RaisePropertyChanged(nameof(AliasText));
                }
            }
        }

        private bool ValidateAlias(string value, out string error)
        {
            error = "";
            // Without a configuration no alias is ever rejected.
            return Configuration?.AliasChecker.ValidateAlias(
                new CantoAliasable<IAliasable>(this), value, Alias, out error) ?? false;
        }

        /// <summary>
        /// fake for INotifyPropertyChanged
        /// </summary>
        public virtual string ActualAlias
        {
            // Returns the raw stored alias, including the NULL marker, unlike Alias.
            get { return (string)GetValue(nameof(Alias)); }
            set
            {
                SetValue(value, nameof(Alias));
            }
        }

        public virtual string AliasText
        {
            get
            {
                // Same fallback as Alias but without the rejected-value and error handling.
                var val = (string)GetValue(nameof(Alias));
                return val == NULL ? FullName : val;
            }
        }

        #endregion

        #region Smart Update

        /// <summary>
        /// Only a subset of our devices support this, so 
        /// we do not want to put into the XML Serialize
        /// and possibly forgotten to undo
        /// </summary>
        public bool SupportsSnapshotUpload { get; set; }

        #endregion

        #region Misc

        /// <summary>
        /// cannot be a property because it will bi-directionally cause problems with MvxApplyBindingPropertyInfo
        /// </summary>
        public virtual void UpdatePixelMode()
        {
            //needs to be overridden where we have actual PixelMode
        }

        /// <summary>
        /// FullName doubles as the display text.
        /// </summary>
        public override string ToString() => FullName;

        #endregion

        /// <summary>
        /// Most probably override this with your own XML serialization code eg WriteParameter()
        /// </summary>
        /// <param name="manager"></param>
        /// <returns></returns>
        public override XElement LazyLoad(ISerializeManager manager)
        {
            // Element name is FullName, so FullName must be a valid XML name here.
            var element = new XElement((XName)FullName);

            var properties = manager.GetPropertyList(this, SerializeDirection.Deserialize);

            foreach (var item in properties)
            {
                // Values with no string form are written as the NULL marker.
                var property_value = GetPropertyAsString(item) ?? NULL;
                element.Add(new XAttribute(item.Name, property_value));
            }

            // Base runs after the attributes are collected, and its result is not used.
            base.LazyLoad(manager);
            return element;
        }

        protected override void OnClosing()
        {
            base.OnClosing();
        }

        #region IXmlable

        /// <summary>
        /// Combine two methods so we can use VisualStateIconText
        /// </summary>
        public void Serialise(XElement node, ISerializeManager manager)
        {
            //then device specific
            OnSerialise(node, manager);

            //finish off
            OnSerialised(node, manager);
        }

        /// <summary>
        /// Writes each property as an attribute; in ChangesOnly mode unchanged properties are left
        /// out.
        /// </summary>
        public virtual void OnSerialise(XElement node, ISerializeManager manager)
        {
            //load up the properties we are interested in for serialization
            var properties = manager.GetPropertyList(this, SerializeDirection.Serialise); //getting this for the child as well - so not just getting the serialize props for this class

            //turn those into serialized nodes
            foreach (var item in properties)
            {
                //DUMP AND REVERT - this is special operations
                if (manager.SynchronizationMode == SynchronizationMode.ChangesOnly && !HasChanged(item.Name))
                {
                    continue; //ignore any that have not changed
                }
                else
                {
                    // Values with no string form are written as the NULL marker.
                    var item_as_xml_string = GetPropertyAsString(item) ?? NULL;
                    node.Add(new XAttribute(item.Name, item_as_xml_string));
                }
                //END SPECIAL
            }

            //allow the device to add its own properties that are not serialized here
            //this is all to save on the code footprint required for major classes - since so much is autogenerated
        }

        public virtual void OnSerialised(XElement node, ISerializeManager manager)
        {
            //e.g. change tracking
        }

        /// <summary>
        /// Events stay off for the whole load so partially loaded state raises no notifications; an
        /// exception leaves them off.
        /// </summary>
        public void Deserialise(XElement node, ISerializeManager manager, params object[] parameters)
        {
            RaiseEvents = false;
            OnDeserialise(node, manager, parameters);
            OnDeserialised(node, manager, parameters);
            RaiseEvents = true;
        }

        public virtual void OnDeserialise(XElement node, ISerializeManager manager, params object[] parameters)
        {
            //load up the properties we are interested in for deserialisation
            var properties = manager.GetPropertyList(this, SerializeDirection.Deserialize); //getting this for the child as well - so not just getting the serialize props for this class

            //turn those nodes into values if the property matches the node name
            foreach (var item in properties)
            {
                // Missing attributes keep the current value.
                var att = node.Attribute(item.Name);

                try
                {
                    if (att != null)
                    {
                        var value = att.Value;
                        SetPropertyFromString(item, value);
                    }
                }
                catch (Exception ex)
                {
                    // A bad value is logged and skipped so the rest of the properties still load.
                    MvxOldLog.TaggedError(LogTag, ex.ToString());
                }
            }
        }

        public virtual void OnDeserialised(XElement node, ISerializeManager manager, params object[] parameters)
        {
            //make saved model viewable
        }

        #endregion //IXmlable

        #region Type Conversion

        public void SetPropertyFromString(string propertyName, string newValue, bool autoAccept = false)
        {
            // Unknown names give a null PropertyInfo, which the overload ignores.
            var pi = GetType().GetProperty(propertyName); //the property to receive the value
            SetPropertyFromString(pi!, newValue, autoAccept);
        }

        /// <summary>
        /// Picks a parser by converter attribute first, then by property type; autoAccept marks the
        /// new value as accepted.
        /// </summary>
        public void SetPropertyFromString(PropertyInfo pi, string value, bool autoAccept = false)
        {
            if (pi is null) return;
            object newValue;

            var cca = pi.GetCustomAttribute<PropertyTypeConverterAttribute>(true);
            var type = pi.PropertyType;

            if (cca is not null)
            {
                // A converter attribute wins over the property type, even for plain strings.
                newValue = CreateConverter(cca).ConvertTo(value);
            }
            else if (type is null)
            {
                newValue = Convert.ChangeType(value, pi.PropertyType, CultureInfo.InvariantCulture);
            }
            else if (type == typeof(string))
                newValue = value;
            else if (type == typeof(int))
                newValue = int.Parse(value);
            else if (type == typeof(byte))
                newValue = byte.Parse(value);
            else if (type is { IsEnum: true })
            {
                // Enum names are matched case-insensitively, so "auto" and "Auto" both parse.
                newValue = Enum.Parse(type, value, true);
            }
            else if (type == typeof(PortableColor))
                newValue = PortableColor.Parse(value, false);
            else if (type == typeof(Version))
                newValue = Version.Parse(value);
            else //can be just about anything eg see BaudRate - which uses int
                newValue = Convert.ChangeType(value, pi.PropertyType, CultureInfo.InvariantCulture);

            // Goes through the property setter, so validation such as the alias check still runs.
            pi.SetValue(this, newValue);

            if (autoAccept)
                AcceptChange(pi.Name);
        }

        /// <summary>
        /// Converts the value to string representation using a manually passed value rather than using reflection
        /// </summary>
        /// <param name="propertyName">The property name to call <see cref="Reflected.PropertyInfo"/> on</param>
        /// <param name="value">The value retrieved from <see cref="GetValue(string)"/></param>
        /// <returns>The string representation of the value</returns>
        public string GetPropertyAsString(string propertyName, object value)
        {
            var pi = Reflected.PropertyInfo(this, propertyName);
            return GetPropertyAsString(pi, value);
        }

        public string GetPropertyAsString(string propertyName)
        {
            var pi = Reflected.PropertyInfo(this, propertyName);
            //has to cater for empty values if the property is not set
            return GetPropertyAsString(pi);
        }

        /// <summary>
        /// Converts the value to string representation using <see cref="GetValue(string)"/> to source the value
        /// </summary>
        /// <param name="pi">The reflected property info to use</param>
        /// <returns>The string representation of the value</returns>
        public string GetPropertyAsString(PropertyInfo pi)
        {
            var value = pi.GetValue(this);
            return GetPropertyAsString(pi, value);
        }

        /// <summary>
        /// Converts the value to string representation using a manually passed value rather than using <see cref="GetValue(string)"/>
        /// </summary>
        /// <param name="pi">The reflected property info to use</param>
        /// <param name="value">The value retrieved from a method other than <see cref="GetValue(string)"/></param>
        /// <returns>The string representation of the value</returns>
        public string GetPropertyAsString(PropertyInfo pi, object value)
        {
            //devices5230 - handling UVTS_UI_LEVEL which has a custom type tag, even though the property type is byte
            var cca = pi.GetCustomAttribute<PropertyTypeConverterAttribute>(true);
            // Writing mirrors SetPropertyFromString so a written value reads back to the same
            // value.
            var type = pi.PropertyType;

            string result;
            if (cca is not null)
            {
                result = CreateConverter(cca).ConvertFrom(value);
            }
            else if (type == typeof(string)) //catch enum strings
                result = (string)value;
            else if (type == typeof(int)) //conv.sourceInput =3 + 1, convert.changeType was not working for the enum
                result = value.ToString()!;
            else if (type == typeof(byte)) //conv.sourceInput =3 + 1, convert.changeType was not working for the enum
                result = value.ToString()!;
            else if (type is { IsEnum: true })
                result = value.ToString()!;
            else if (type == typeof(DateTime))
                result = ((DateTime)value).ToString(CultureInfo.InvariantCulture);
            else if (type == typeof(PortableColor))
                result = $"0x{((PortableColor)value).RGB:X6}"; //match C# formatting type used in Color.TryParse
            else if (type == typeof(Version))
                result = ((Version)value).ToString();
            else
                result = Convert.ToString(value, CultureInfo.InvariantCulture)!;

            return result;
        }

        private ICustomTypeConverter? CreateConverter(PropertyTypeConverterAttribute ptca)
        {
            // The converter is created per call with the configuration and this model, so it can
            // depend on either.
            return ObjectCreator.Create(ptca.Converter,
                new Permutation<DeviceConfiguration?, DeviceModel>(Configuration, this)
            ) as ICustomTypeConverter;
        }


        #endregion
    }

    /// <summary>
    /// Base for network address settings; alias and name are left out of XmlSerializer output.
    /// </summary>
    public abstract class DHCPSettingsBase : DeviceModel
    {
        [XmlIgnore]
        public override string Alias { get => base.Alias; set => base.Alias = value; }

        [XmlIgnore]
        public override string FullName { get => base.FullName; set => base.FullName = value; }

        /// <summary>
        /// Addresses are stored as strings and converted through the IPv4 converter when written or
        /// read.
        /// </summary>
        [PropertyTypeConverter(typeof(IP4ToStringPropertyConverter))]
        public string IPAddress
        {
            get { return (string)GetValue(nameof(IPAddress)); }
            set { SetValueNoTrackUndo(value, nameof(IPAddress)); }
        }

        [PropertyTypeConverter(typeof(IP4ToStringPropertyConverter))]
        public string IPSubnetMask
        {
            get { return (string)GetValue(nameof(IPSubnetMask)); }
            set { SetValueNoTrackUndo(value, nameof(IPSubnetMask)); }
        }

        [PropertyTypeConverter(typeof(IP4ToStringPropertyConverter))]
        public string IPGateway
        {
            get { return (string)GetValue(nameof(IPGateway)); }
            set { SetValueNoTrackUndo(value, nameof(IPGateway)); }
        }
    }

    /// <summary>
    /// Indicates this property will not be reverted to its original value
    /// when set to a layout which does not apply - currently only for video inputs
    /// </summary>
    [AttributeUsage(AttributeTargets.Property,
        Inherited = true, AllowMultiple = false)]
    public class DoNotResetPropertyAttribute : Attribute
    {
    }
}
