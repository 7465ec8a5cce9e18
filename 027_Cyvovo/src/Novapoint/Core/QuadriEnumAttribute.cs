using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Cyvovo.Core.Collections;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// A class that represents a enumeration attribute in the QuadriModel. The enumeration attribute contains an integer value and a reference
    /// to all possible enumerations this attribute can have. <see cref="QuadriModel.EnumValueInfos"/> for more information about enumeration values
    /// </summary>
    public partial class QuadriEnumAttribute : QuadriBaseAttribute
    {
        internal unsafe QuadriEnumAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.AttributeSet* attributeSet, EnsureAttributeCurrent ensureAttributeCurrent)
            : base(quadriModel, project, attributeSet, ensureAttributeCurrent)
        {
        }

        /// <summary>
        /// Gets the <see cref="QuadriEnumValue"/> objects.
        /// </summary>
        public ReadOnlyCollection<QuadriEnumValue> LegalValues
        {
            get
            {
                EnsureNotDisposed();
                return AttributeType.LegalValues;
            }
        }

        /// <summary>
        /// Gets the actual value this class represents
        /// </summary>
        public Object ActualValue
        {
            get
            {
                QuadriEnumValue value = Value;
                // With no value set, this returns null instead of throwing.
                if (null != value)
                {
                    return value.GetValue();
                }
                return null;
            }
        }

        public override object GetValue()
        {
            return Value;
        }

        public override void SetValue(object value)
        {
            // Accepts either a QuadriEnumValue, stored by its Id, or anything Convert.ToInt32 can
            // turn into an id.
            QuadriEnumValue enumValue = value as QuadriEnumValue;
            if (null != enumValue)
            {
                ValueId = enumValue.Id;
            }
            else
            {
                // Non-numeric input throws FormatException or InvalidCastException, and null
                // converts to 0.
                ValueId = Convert.ToInt32(value);
            }
        }

        public String ToString(Boolean valueFirst)
        {
            // Both ToString overloads throw when no value is set, unlike ActualValue.
            return Value.ToString(valueFirst);
        }

        public override String ToString()
        {
            return Value.ToString();
        }
    }
}
