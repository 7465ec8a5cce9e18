/*
 * Builds the 3D line segments for cross-slope symbols along one feature's alignment. The
 * configured symbol type is translated by name into the builder's symbol type, which with the
 * configured interval yields a sampling spacing. The alignment element is fetched from the
 * per-model cache with an interval-points query, read as an interval-points decorator, and its
 * points feed the line builder. Any exception is logged and returns null.
 */
using System;
using System.Collections.Generic;

using Teigha.Runtime;

using Cyvovo.Core.IO.ConfigFile;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Beldalio.Core.UI;
using Cyvovo.Beldalio.Core.UI.Processing.Alignment;
using Cyvovo.Beldalio.Core.UI.Processing.Alignment.Decorator;
using Cyvovo.Beldalio.Core.UI.Processing.Alignment.Query;
using System.Runtime.ExceptionServices;
using log4net;

namespace Cyvovo.Beldalio.Core.PresentAs
{
    class OSGCrossSlopeSymbolPresenter : IPresentRenderHandlerAsDwg, IDisposable
    {
        public static ILog m_log = LogManager.GetLogger(typeof(OSGCrossSlopeSymbolPresenter));

        public override string RenderHandlerClassId { get { return ""; } }

        /// <summary>
        /// The attribute lets the catch below also receive corrupted-state exceptions, such as
        /// access violations from native calls.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public List<Line3D> CreateCrossSlopeLines(Model.QuadriFeatureItem featureItem, CrossSlopeSymbolDrawingAttributes da)
        {
            try
            {
                // Enum.Parse on the ToString name needs both enums to share member names; a
                // missing name throws, which the catch turns into null.
                SlopeMarkingLinesBuilder.SlopeSymbolType symbolType = (SlopeMarkingLinesBuilder.SlopeSymbolType)Enum.Parse(
                    typeof(SlopeMarkingLinesBuilder.SlopeSymbolType), ((CrossSlopeSymbolDrawingAttributes.SymbolType)da.Symbol).ToString());

                // The spacing derived here drives point sampling, while Build still receives the
                // raw configured interval.
                double interval = SlopeMarkingLinesBuilder.GetSlopeSymbolInterval(symbolType, da.Interval);

                List<AlignmentElementQueryParameter> queryParas = new List<AlignmentElementQueryParameter>();
                queryParas.Add(new IntervalPointsParameter(interval, true));

                AlignmentElementCacheManager cacheMgr = AlignmentElementCacheManager.GetInstance(featureItem.Model);

                AlignmentElement eleFeal = cacheMgr.GetAlignmentElement(featureItem.FeatureId, queryParas);

                IntervalAlignmentPointsDecorator alignmentDecorator = eleFeal as IntervalAlignmentPointsDecorator;

                List<AlignmentPoint> pointCrossList = alignmentDecorator.GetDecoration();

                SlopeMarkingLinesBuilder builder = new SlopeMarkingLinesBuilder();

                return builder.Build(symbolType, da.Interval, da.MinimumSlope, featureItem, pointCrossList);
            }
            catch (Exception ex) 
            {
                m_log.Error(ex.Message, ex);
            }
            // Reached only after a caught exception, so callers get null rather than an empty
            // list.
            return null;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(Boolean disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
