// Stand-in for the native tunnel structure library: the global functions the wrappers in
// 058_structure call by the names the C++/CLI compiler gave them.
using CyvoVo.Novapoint.DomainSupport.Structure;

public unsafe partial class Module1
{
    /// <summary>
    /// A native wide string as text.
    /// </summary>
    public static string fub(char* str)
    {
        return new string(str);
    }

    /// <summary>
    /// Destroys a code list; frees it only when bit 0 of the flags is set.
    /// </summary>
    public static void* ggh(CBaseCodeList* @this, uint _Flags)
    {
        if ((_Flags & 1) != 0)
            CBaseCodeList.Delete(@this);
        return @this;
    }
}
