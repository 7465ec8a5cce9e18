/*
 * Breaks rock-cut quantities down per segment for a calculation plugin. PreProcess builds and
 * caches one RockCutSpliterWrapper per feature id, and CalculateFeatureInSingleSegment then yields
 * a column with one row per segment holding either deep-cut volume or shallow-cut area summed over
 * the selected features in that segment. The kind of quantity comes from the string parameter
 * through GetType. Dispose releases the cached wrappers before the base class.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Model;
using Cyvovo.Beldalio.Core.Modeler.Quantity.Engine;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    partial class RockCutBreakDownPlugin : BaseCalculationPlugin
    {
        /// <summary>
        /// Keyed by feature id; entries are only added, never replaced, and live until Dispose
        /// clears them.
        /// </summary>
        private Dictionary<int, RockCutSpliterWrapper> m_spliters;

        public RockCutBreakDownPlugin() : base("RockCutBreakDown", true)
        {
            m_spliters = new Dictionary<int, RockCutSpliterWrapper>();
        }        

        #region BaseAction Members
        protected override void PreProcess(CalculationParamSet @params)
        {
            BuildRockCutSpliters(@params);
        }

        protected override IElement CalculateFeatureInSingleSegment(CalculationParamSet @params, SortedSet<int> featureIds)
        {
            IElement output = CreateColumn();
            BreakDownType type = GetType(@params);

            // Rows are appended in segment order, so row i belongs to segment i, and a segment
            // with no matching feature still gets a row of 0.
            for (int iSegment = 0; iSegment < @params.Segments.Count; iSegment++)
            {
                double value = 0;
                foreach (var feature in @params.Features)
                {
                    // Features outside featureIds are skipped even when they lie in the segment.
                    if (!featureIds.Contains(feature.FeatureId))
                        continue;

                    if(IsFeatureInSegment(feature.FeatureId, iSegment))
                    {
                        // Every kind other than DeepCutVolume takes the shallow-area path, in 3D
                        // only for ShallowCutArea3D; DeepCutArea2D therefore yields a 2D
                        // shallow-cut area.
                        if (type == BreakDownType.DeepCutVolume)
                            value += GetDeepCutVolume(feature);
                        else
                        {
                            bool is3D = type == BreakDownType.ShallowCutArea3D;
                            value += GetShallowCutArea(feature, is3D);
                        }
                    }
                }

                base.AppendDoubleRow(output, value);
            }

            return output;
        }

        protected override void PostProcess()
        {
            
        }
        #endregion

       

        /// <summary>
        /// Same substring order as the rock-cut cross-section plugin: "shallowCutArea2D"
        /// upper-cases to SHALLOWCUTAREA2D, misses the first two checks and maps to
        /// ShallowCutArea2D; unmatched text maps to ShallowCutArea3D.
        /// </summary>
        protected BreakDownType GetType(CalculationParamSet @params)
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

        protected void BuildRockCutSpliters(CalculationParamSet @params)
        {
            RockCutSpliterWrapper spliter = null;

            foreach (var feature in @params.Features)
            {
                int key = feature.FeatureId;
                // Skipping known ids means repeated PreProcess calls, or duplicate ids in one
                // call, keep the first wrapper and create no further ones.
                if (m_spliters.ContainsKey(key))
                    continue;

                spliter = new RockCutSpliterWrapper(feature);
                m_spliters.Add(feature.FeatureId, spliter);
            }
        }

        protected unsafe double GetShallowCutArea(CalculationParamSet @params, Quadri.Math.Polygon2D* boundary, bool is3DMethod)
        {
            double totalArea = 0.0;

            foreach (var feature in @params.Features)
            {
                totalArea += GetShallowCutArea(feature, boundary, is3DMethod);
            }

            return totalArea;
        }

        protected double GetShallowCutArea(CalculationParamSet @params, bool is3DMethod)
        {
            double totalArea = 0.0;

            foreach (var feature in @params.Features)
            {
                totalArea += GetShallowCutArea(feature, is3DMethod);
            }

            return totalArea;
        }

        protected unsafe double GetDeepCutVolume(CalculationParamSet @params, Quadri.Math.Polygon2D* boundary)
        {
            double totalVolume = 0.0;
            foreach (var feature in @params.Features)
            {
                totalVolume += GetDeepCutVolume(feature, boundary);
            }

            return totalVolume;
        }

        protected double GetDeepCutVolume(CalculationParamSet @params)
        {
            double totalVolume = 0.0;
            
            foreach (var feature in @params.Features)
            {
                totalVolume += GetDeepCutVolume(feature);
            }

            return totalVolume;
        }
        #region "Dispose"
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeItemsInCollection();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        private void DisposeItemsInCollection()
        {
            RockCutSpliterWrapper rockSpliter = null;
            foreach(var item in m_spliters)
            {
                rockSpliter = item.Value;
                // Null entries are skipped; each wrapper is disposed through its IDisposable
                // interface.
                if (rockSpliter != null)
                    ((IDisposable)rockSpliter).Dispose();
            }

            // Clearing afterwards leaves no disposed wrapper reachable from the cache.
            m_spliters.Clear();

            IDisposable idis = m_spliters as IDisposable;
            if (idis != null)
                idis.Dispose();
        }
        #endregion
    }
}
