using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Represents a Quadri attribute that contains an integer.
    /// </summary>
    public class QuadriIntAttribute : QuadriBaseAttribute
    {
        /// <summary>
        /// The value of the attribute (0 when it holds none).
        /// </summary>
        public int Value
        {
            get
            {
                object v = NativeValue;
                return null == v ? 0 : (int)v;
            }
            set
            {
                NativeValue = value;
            }
        }

        public override object GetValue()
        {
            return Value;
        }

        public override void SetValue(object value)
        {
            Value = Convert.ToInt32(value);
        }

        internal unsafe QuadriIntAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.AttributeSet* attributeSet, EnsureAttributeCurrent ensureAttributeCurrent)
            : base(quadriModel, project, attributeSet, ensureAttributeCurrent)
        {
        }
    }
}
