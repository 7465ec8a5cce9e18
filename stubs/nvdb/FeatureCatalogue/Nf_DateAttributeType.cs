// Stand-in for the native model engine's feature catalogue API (the type registry as objects, built and saved).

namespace Cyvovo.Beldalio.Core.IO.Quadri
{
    /// <summary>
    /// An attribute type of dates.
    /// </summary>
    public class Nf_DateAttributeType : Nf_PrimitiveAttributeType
    {

        public override nvdb.ValueType ValueType
        {
            get { return nvdb.ValueType.VALUE_DATE_T; }
        }
    }
}
