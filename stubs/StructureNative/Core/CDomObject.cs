// Stand-in for the native model object library: the model object behind a structure element.
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace CyvoVo.Novapoint.DomainSupport.Core
{
    public unsafe struct CDomObject
    {
        private int m_handle;

        /// <summary>
        /// The id the object was given when it was first reached as a model object.
        /// </summary>
        public long GetObjectId()
        {
            fixed (CDomObject* self = &this)
                return NativeRecord.Get<long>(self, "ObjectId");
        }
    }
}
