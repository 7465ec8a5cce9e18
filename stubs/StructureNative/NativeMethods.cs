// Stand-in for the native tunnel structure library: the functions the wrappers in 058_structure
// call by their readable native names (NativeMethods.<class>_<member>).
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public static unsafe partial class NativeMethods
    {
        /// <summary>
        /// The injection's process code, read back by Module1.kmy.
        /// </summary>
        public static void CBaseInjection_SetProcessCodeInjection(CBaseInjection* injection, string processCode)
        {
            NativeRecord.Set(injection, "ProcessCodeInjection", processCode);
        }
    }
}
