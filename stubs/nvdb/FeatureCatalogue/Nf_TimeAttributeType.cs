// Stand-in for the native model engine's feature catalogue API (the type registry as objects, built and saved).

namespace Cyvovo.Beldalio.Core.IO.Quadri
{
    /// <summary>
    /// An attribute type of times of day.
    /// </summary>
    public class Nf_TimeAttributeType : Nf_PrimitiveAttributeType
    {

        public override nvdb.ValueType ValueType
        {
            get { return nvdb.ValueType.VALUE_TIME_T; }
        }
    }
}
