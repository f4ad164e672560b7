namespace Panther.Core.Model
{
    using System;

    /// <summary>
    /// Attribute for specifiying the order in which the property should be evaluated. Larger numbers are evaluated before smaller ones. 
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class KeyFrameOrderAttribute : Attribute
    {
        public KeyFrameOrderAttribute(int orderNumber)
        {
            OrderNumber = orderNumber;
        }

        public int OrderNumber { get; private set; }
    }

    /// <summary>
    /// Attribute for specifying the key frame type and group of a property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = true)]
    public class KeyFrameTypeAttribute : Attribute
    {
        /// <summary>
        /// AllowMultiple lets one property declare several key frame types and groups.
        /// </summary>
        public KeyFrameTypeAttribute(KeyFrameType keyFrameType, KeyFrameGroup keyframeGroup = KeyFrameGroup.None, bool isChildOnly = false)
        {
            KeyFrameType = keyFrameType;
            KeyframeGroup = keyframeGroup;
            IsChildOnly = isChildOnly;
        }

        public KeyFrameType KeyFrameType { get; }

        public KeyFrameGroup KeyframeGroup { get; }

        public bool IsChildOnly { get; }
    }
}
