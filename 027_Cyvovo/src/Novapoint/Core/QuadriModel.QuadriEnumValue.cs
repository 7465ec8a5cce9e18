/*
 * Base class for enum values that have an id, a description, a default flag and an optional short
 * value. Equality and ordering look only at Id. Each IConvertible member forwards to a protected
 * virtual that casts GetValue() to IConvertible, so a subclass supplies its value through GetValue
 * and may override single conversions. ToString shows the value, followed by the short value when
 * it is usable.
 */
#nullable disable annotations

using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Skelton base class for all enum values in a project.
    /// </summary>
    public abstract partial class QuadriEnumValue : IEquatable<QuadriEnumValue>, IComparable<QuadriEnumValue>, IConvertible
    {
        /// <summary>
        /// The alternative value. GetShortValue returns it only when alternativeValueIsUsed is
        /// true, while GetUsableOrNotUsableShortValue always returns it.
        /// </summary>
        protected Object ShortValue;
        private Int32 id;
        private String displayName;
        private Object value;
        private Boolean isDefault;
        /// <summary>
        /// Gates the short value. It is exposed as ShortValueUsable and read by GetShortValue and
        /// ToString(bool).
        /// </summary>
        private Boolean alternativeValueIsUsed;

        /// <summary>
        /// The underlying value. ToString and all IConvertible members read it.
        /// </summary>
        public abstract Object GetValue();

        /// <summary>
        /// Returns the numerical ID of the enum value.
        /// </summary>
        /// <value name="Id">Numerical ID of the enum.</value>
        public Int32 Id
        {
            get
            {
                return id;
            }
        }

        public String Description
        {
            get
            {
                return displayName;
            }
        }

        public Boolean IsDefault
        {
            get
            {
                return isDefault;
            }
        }

        public Boolean ShortValueUsable
        {
            get
            {
                return alternativeValueIsUsed;
            }
        }

        /// <summary>
        /// Returns the alternative value of the enum.
        /// </summary>
        public virtual Object GetShortValue()
        {
            // Returns null when the short value is not usable, even if ShortValue holds something.
            if (!alternativeValueIsUsed)
            {
                return null;
            }
            return this.ShortValue;
        }

        /// <summary>
        /// Returns the alternative (short) value of the enum, whether or not
        /// the alternative (short) value is defined to allow usage.
        /// </summary>
        public virtual Object GetUsableOrNotUsableShortValue()
        {
            return this.ShortValue;
        }

        /// <summary>
        /// Returns the value. Used to fullfill IConvertible.
        /// </summary>
        protected virtual string ToString(IFormatProvider provider)
        {
            // A value that does not implement IConvertible makes the cast throw
            // InvalidCastException. A null value makes the call throw NullReferenceException.
            return ((IConvertible)this.GetValue()).ToString(provider);
        }

        /// <summary>
        /// The explicit interface member forwards to the protected virtual, so subclasses can
        /// override the conversion without exposing it publicly.
        /// </summary>
        string IConvertible.ToString(IFormatProvider provider)
        {
            return this.ToString(provider);
        }

        /// <summary>
        /// Returns the a string that contains a concatenation of the value and
        /// the alternative value of the enum or only the value if the alternative value
        /// is not usable.
        /// </summary>
        public virtual String ToString(bool valueFirst)
        {
            if (ShortValueUsable)
            {
                // For example, value 5 and short value "A" give "5 [A]" when valueFirst is true
                // and "A [5]" when it is false.
                string strFormat = valueFirst ? "{0} [{1}]" : "{1} [{0}]";
                return String.Format(strFormat, GetValue(), GetShortValue());
            }

            object value = GetValue();
            // A null value gives an empty string rather than throwing.
            return null != value ? value.ToString() : String.Empty;
        }

        public override String ToString()
        {
            // Puts the value first by default.
            return ToString(true);
        }

        public virtual bool Equals(QuadriEnumValue other)
        {
            if (null == this)
            {
                return null == (object)other;
            }
            // Only Id is compared, so two values with Id 3 are equal even if their descriptions or
            // values differ.
            return null != (object)other && Id == other.Id;
        }

        public override Boolean Equals(Object obj)
        {
            if (null == this)
            {
                return null == obj;
            }
            // An object that is not a QuadriEnumValue becomes null through the as cast, so the
            // result is false.
            return Equals(obj as QuadriEnumValue);
        }
        #region IComparable<QuadriEnumValue> Members

        public virtual int CompareTo(QuadriEnumValue other)
        {
            if (null == this)
            {
                if (null == other)
                {
                    return 0;
                }
                return -1;
            }

            if (null == (object)other)
            {
                // A null other sorts before this instance.
                return 1;
            }
            // Ordering is by Id alone, so Id 2 against Id 7 gives a negative result.
            return Id.CompareTo(other.Id);
        }

        #endregion

        #region IConvertible Members

        protected virtual TypeCode GetTypeCode()
        {
            // Reports the type code of the underlying value, for example Int32 for
            // QuadriEnumIntValue.
            return ((IConvertible)this.GetValue()).GetTypeCode();
        }

        TypeCode IConvertible.GetTypeCode()
        {
            return this.GetTypeCode();
        }

        protected virtual bool ToBoolean(IFormatProvider provider)
        {
            return ((IConvertible)this.GetValue()).ToBoolean(provider);
        }

        bool IConvertible.ToBoolean(IFormatProvider provider)
        {
            return this.ToBoolean(provider);
        }

        protected virtual byte ToByte(IFormatProvider provider)
        {
            // Range checks come from the underlying value, so an Int32 value of 300 makes ToByte
            // throw OverflowException.
            return ((IConvertible)this.GetValue()).ToByte(provider);
        }

        Byte IConvertible.ToByte(IFormatProvider provider)
        {
            return this.ToByte(provider);
        }

        protected virtual char ToChar(IFormatProvider provider)
        {
            return ((IConvertible)this.GetValue()).ToChar(provider);
        }

        char IConvertible.ToChar(IFormatProvider provider)
        {
            return this.ToChar(provider);
        }

        protected virtual DateTime ToDateTime(IFormatProvider provider)
        {
            // An Int32 value cannot convert to DateTime, so this throws InvalidCastException for
            // integer-backed values.
            return ((IConvertible)this.GetValue()).ToDateTime(provider);
        }

        DateTime IConvertible.ToDateTime(IFormatProvider provider)
        {
            return this.ToDateTime(provider);
        }

        protected virtual decimal ToDecimal(IFormatProvider provider)
        {
            return ((IConvertible)this.GetValue()).ToDecimal(provider);
        }

        decimal IConvertible.ToDecimal(IFormatProvider provider)
        {
            return this.ToDecimal(provider);
        }

        protected virtual double ToDouble(IFormatProvider provider)
        {
            return ((IConvertible)this.GetValue()).ToDouble(provider);
        }

        Double IConvertible.ToDouble(IFormatProvider provider)
        {
            return this.ToDouble(provider);
        }

        protected virtual Int16 ToInt16(IFormatProvider provider)
        {
            return ((IConvertible)this.GetValue()).ToInt16(provider);
        }

        Int16 IConvertible.ToInt16(IFormatProvider provider)
        {
            return this.ToInt16(provider);
        }

        protected virtual Int32 ToInt32(IFormatProvider provider)
        {
            return ((IConvertible)this.GetValue()).ToInt32(provider);
        }

        Int32 IConvertible.ToInt32(IFormatProvider provider)
        {
            return this.ToInt32(provider);
        }

        protected virtual Int64 ToInt64(IFormatProvider provider)
        {
            return ((IConvertible)this.GetValue()).ToInt64(provider);
        }

        Int64 IConvertible.ToInt64(IFormatProvider provider)
        {
            return this.ToInt64(provider);
        }

        protected virtual SByte ToSByte(IFormatProvider provider)
        {
            return ((IConvertible)this.GetValue()).ToSByte(provider);
        }

        SByte IConvertible.ToSByte(IFormatProvider provider)
        {
            return this.ToSByte(provider);
        }

        protected virtual Single ToSingle(IFormatProvider provider)
        {
            return ((IConvertible)this.GetValue()).ToSingle(provider);
        }

        Single IConvertible.ToSingle(IFormatProvider provider)
        {
            return this.ToSingle(provider);
        }

        protected virtual Object ToType(Type conversionType, IFormatProvider provider)
        {
            // The requested type must be one the underlying value can convert to; otherwise the
            // value's own conversion throws.
            return ((IConvertible)this.GetValue()).ToType(conversionType, provider);
        }

        Object IConvertible.ToType(Type conversionType, IFormatProvider provider)
        {
            return this.ToType(conversionType, provider);
        }

        protected virtual UInt16 ToUInt16(IFormatProvider provider)
        {
            return ((IConvertible)this.GetValue()).ToUInt16(provider);
        }

        UInt16 IConvertible.ToUInt16(IFormatProvider provider)
        {
            return this.ToUInt16(provider);
        }

        protected virtual UInt32 ToUInt32(IFormatProvider provider)
        {
            return ((IConvertible)this.GetValue()).ToUInt32(provider);
        }

        UInt32 IConvertible.ToUInt32(IFormatProvider provider)
        {
            return this.ToUInt32(provider);
        }

        protected virtual UInt64 ToUInt64(IFormatProvider provider)
        {
            return ((IConvertible)this.GetValue()).ToUInt64(provider);
        }

        UInt64 IConvertible.ToUInt64(IFormatProvider provider)
        {
            return this.ToUInt64(provider);
        }
        #endregion
    }
}
