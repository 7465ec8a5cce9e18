/*
 * Cross-section plugin named "CrossSectionRockCut" that reads its string parameter before
 * processing and keeps the matching rock-cut breakdown kind in rockCutType.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    class CrossSectionRockCutPlugin: CrossSectionPlugin
    {
        BreakDownType rockCutType;
        public CrossSectionRockCutPlugin():base("CrossSectionRockCut")
        {
            
        }

        protected override void PreProcess(CalculationParamSet @params)
        {
            rockCutType = GetType(@params);
        }

        protected override void PostProcess()
        {
            
        }

        /// <summary>
        /// Upper-cases the parameter and matches substrings in a fixed order, so "deepCutArea2D"
        /// gives DeepCutArea2D; text matching none of the three, including an empty string, gives
        /// ShallowCutArea3D.
        /// </summary>
        private BreakDownType GetType(CalculationParamSet @params)
        {
            string stringParam = null;
            stringParam = GetStringParam(@params).ToUpper();

            if (stringParam.Contains("DEEPCUTVOLUME"))
                return BreakDownType.DeepCutVolume;
            if (stringParam.Contains("DEEPCUTAREA2D"))
                return BreakDownType.DeepCutArea2D;
            if (stringParam.Contains("SHALLOWCUTAREA2D"))
                return BreakDownType.ShallowCutArea2D;

            return BreakDownType.ShallowCutArea3D;
        }
    }
}
