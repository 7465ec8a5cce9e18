namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriBasePropertySet: the set made on a native property set in a pool.
    /// </summary>
    public abstract partial class QuadriBasePropertySet
    {
        internal unsafe QuadriBasePropertySet(QuadriModel quadriModel, nvdb.ObjectPool* objectPool, nvdb.GenericPropertySet* wrappedSet)
            : base(objectPool, quadriModel, null)
        {
            m_WrappedSet = wrappedSet;
        }
    }
}
