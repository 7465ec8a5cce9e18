using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public partial class GeologyZone
    {
        /// <summary>
        /// A new geology zone of its own.
        /// </summary>
        public unsafe GeologyZone() : this(NativeRecord.New<CGeologyZone>(), true)
        {
        }
    }
}
