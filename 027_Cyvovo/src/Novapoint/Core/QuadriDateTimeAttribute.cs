/*
 * Exposes a date-and-time attribute as System.DateTime by wrapping reads and writes of its
 * QuadriDateTime Value.
 */
using nvdb;

namespace Cyvovo.Novapoint.Core
{
    public partial class QuadriDateTimeAttribute : QuadriBaseAttribute
    {
        public System.DateTime DateTime
        {
            get 
            { 
                QuadriDateTime value = Value;
                return value.DateTime;
            }
            set 
            {
                // Each set builds a new QuadriDateTime from the given value and assigns it to
                // Value.
                QuadriDateTime newValue = new QuadriDateTime(value);
                Value = newValue;
            }
        }

        public override object GetValue()
        {
            return Value;
        }

        /// <summary>
        /// Formats the short date, a space, then the long time, both using the current culture's
        /// patterns.
        /// </summary>
        public override string ToString()
        {
            System.DateTime dateValue = Value.DateTime;
            System.DateTime timeValue = Value.DateTime;
            return (dateValue.ToShortDateString() + " " + timeValue.ToLongTimeString());
        }

        unsafe internal QuadriDateTimeAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.AttributeSet* attributeSet, QuadriBaseAttribute.EnsureAttributeCurrent ensureAttributeCurrent)
            : base(quadriModel, project, attributeSet, ensureAttributeCurrent)
        {
        }
    }
}
