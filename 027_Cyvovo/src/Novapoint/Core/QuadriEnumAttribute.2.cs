namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriEnumAttribute: its value, one of the legal values of its type, kept by id.
    /// </summary>
    public partial class QuadriEnumAttribute
    {
        /// <summary>
        /// Id of the legal value the attribute holds (0 when it holds none).
        /// </summary>
        public int ValueId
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

        /// <summary>
        /// The legal value the attribute holds, or null.
        /// </summary>
        public QuadriEnumValue Value
        {
            get
            {
                EnsureNotDisposed();
                int valueId = ValueId;
                foreach (QuadriEnumValue legalValue in AttributeType.LegalValues)
                {
                    if (legalValue.Id == valueId)
                    {
                        return legalValue;
                    }
                }
                return null;
            }
        }
    }
}
