// Stand-in for the native tunnel structure library: the functions the wrappers in 058_structure
// call by their readable native names (NativeMethods.<class>_<member>).
using System;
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

        public static void CBaseShotCrete_SetProcessCode(CBaseShotCrete* element, string value)
        {
            NativeRecord.Set(element, "ProcessCode", value);
        }

        public static void CBaseSprayedRibs_SetProcessCode(CBaseSprayedRibs* element, string value)
        {
            NativeRecord.Set(element, "ProcessCode", value);
        }

        public static void CBaseSprayedRibs_SetProcessCodeReinforcement(CBaseSprayedRibs* element, string value)
        {
            NativeRecord.Set(element, "ProcessCodeReinforcement", value);
        }

        public static void CBaseSprayedRibs_SetProcessCodeBolts(CBaseSprayedRibs* element, string value)
        {
            NativeRecord.Set(element, "ProcessCodeBolts", value);
        }

        public static void CBaseSprayedRibs_SetProcessCodeConcrete(CBaseSprayedRibs* element, string value)
        {
            NativeRecord.Set(element, "ProcessCodeConcrete", value);
        }

        public static void CBaseSteelStrap_SetProcessCode(CBaseSteelStrap* element, string value)
        {
            NativeRecord.Set(element, "ProcessCode", value);
        }

        public static void CBaseSteelStrap_SetProcessCodeBolts(CBaseSteelStrap* element, string value)
        {
            NativeRecord.Set(element, "ProcessCodeBolts", value);
        }

        public static void CBaseSteelStrap_SetProcessCodeConcrete(CBaseSteelStrap* element, string value)
        {
            NativeRecord.Set(element, "ProcessCodeConcrete", value);
        }

        public static void CBaseWireMesh_SetProcessCode(CBaseWireMesh* element, string value)
        {
            NativeRecord.Set(element, "ProcessCode", value);
        }

        public static void CBaseCastedConcreteLining_SetProcessCode(CBaseCastedConcreteLining* element, string value)
        {
            NativeRecord.Set(element, "ProcessCode", value);
        }

        public static DateTime CBaseCastedConcreteLining_GetEndDateTime(CBaseCastedConcreteLining* element)
        {
            return NativeRecord.Get<DateTime>(element, "EndDateTime");
        }

        public static void CBaseCastedConcreteLining_SetEndDateTime(CBaseCastedConcreteLining* element, DateTime value)
        {
            NativeRecord.Set(element, "EndDateTime", value);
        }

        public static void CBaseInjection_SetProcessCodeInjectionWork(CBaseInjection* element, string value)
        {
            NativeRecord.Set(element, "ProcessCodeInjectionWork", value);
        }

        public static DateTime CBaseInjection_GetEndDateTime(CBaseInjection* element)
        {
            return NativeRecord.Get<DateTime>(element, "EndDateTime");
        }

        public static void CBaseInjection_SetEndDateTime(CBaseInjection* element, DateTime value)
        {
            NativeRecord.Set(element, "EndDateTime", value);
        }
    }
}
