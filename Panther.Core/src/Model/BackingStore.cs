/*
 * Keeps the layered values of one model property: a default, an original, a base and an animation
 * value, plus two flags packed into one byte. Writing a layer also overwrites every later layer in
 * that order, so a default write resets all four while an animation write touches only itself.
 * Change detection compares a value against the original. A single-slot variant ignores layers,
 * and the collection maps string keys to items.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Panther.Core.Model
{
    public class BackingStoreItem
    {
        private byte _bits;

        public PropertyInfo PropertyInfo { get; set; }
        public object OriginalValue { get; set; }

        public object BaseValue { get; set; }

        public object AnimationValue { get; set; }

        public object DefaultValue { get; set; }

        public bool IsLazyLoaded
        {
            // Bit 0 holds IsLazyLoaded and bit 1 holds ForcedHasChanges. The clear masks 0xFE and
            // 0xFD each drop only their own bit and leave the other intact.
            get => (_bits & 0x01) != 0;
            set
            {
                if (value)
                {
                    _bits |= 0x01;
                }
                else
                {
                    _bits &= 0xFE;
                }
            }
        }

        public bool ForcedHasChanges
        {
            get => (_bits & 0x02) != 0;
            set
            {
                if (value)
                {
                    _bits |= 0x02;
                }
                else
                {
                    _bits &= 0xFD;
                }
            }
        }

        public bool HasChanged => HasChange(BaseValue);

        public bool HasChange(object value)
        {
            if (ForcedHasChanges)
                return true;

            // When OriginalValue is non-null, the result is the negation of Equals, so an original
            // of 5 against 5 gives false. When it is null, the lifted negation is null and the
            // fallback reports a change only for a non-null value.
            return !OriginalValue?.Equals(value) ?? value != default;
        }

        public virtual object GetValue(Operation operation)
        {
            object result = default;

            switch (operation)
            {
                case Operation.OriginalValue:
                    result = OriginalValue;
                    break;
                case Operation.DefaultValue:
                    result = DefaultValue;
                    break;
                case Operation.BaseValue:
                    result = BaseValue;
                    break;
                case Operation.AnimationValue:
                    result = AnimationValue;
                    break;
                // Operations not listed leave result null, and the matching SetValue case does
                // nothing.
                default:
                    break;
            }

            return result;
        }

        public virtual void SetValue(object newValue, Operation operation)
        {
            switch (operation)
            {
                case Operation.OriginalValue:
                    OriginalValue = newValue;
                    BaseValue = newValue;
                    AnimationValue = newValue;
                    break;
                case Operation.DefaultValue:
                    DefaultValue = newValue;
                    OriginalValue = newValue;
                    BaseValue = newValue;
                    AnimationValue = newValue;
                    break;
                case Operation.BaseValue:
                    BaseValue = newValue;
                    AnimationValue = newValue;
                    break;
                case Operation.AnimationValue:
                    AnimationValue = newValue;
                    break;
                default:
                    break;
            }
        }
    }

    public class BackingStoreSingleItem : BackingStoreItem
    {
        /// <summary>
        /// Every operation reads and writes the same BaseValue slot. Since OriginalValue is never
        /// written here, HasChanged is true for any non-null BaseValue unless OriginalValue is
        /// assigned directly.
        /// </summary>
        public override object GetValue(Operation operation)
        {
            return BaseValue;
        }

        public override void SetValue(object newValue, Operation operation)
        {
            BaseValue = newValue;
        }
    }

    public class BackingStoreItemCollection : Dictionary<string, BackingStoreItem>
    {
    }
}
