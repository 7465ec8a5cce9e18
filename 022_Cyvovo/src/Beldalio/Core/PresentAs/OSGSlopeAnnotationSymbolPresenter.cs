/*
 * Prepares slope annotation data for one feature and sorts it into low, middle and high slope
 * groups. BuildSlopeData reads the feature's alignment element from the per-model cache and copies
 * text offset, maximum slope interval and size factor from the drawing attributes into the
 * builder's parameters. SeparateSlopeData then splits the built slopes using the configured middle
 * range.
 */
using System;
using System.Collections.Generic;

using OdDb;
using OdGe;

using Teigha.Runtime;

using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Beldalio.Core.UI;
using Cyvovo.Beldalio.Core.UI.OSG;
using Cyvovo.Beldalio.Core.UI.Processing.Alignment;

using log4net;
using System.Runtime.ExceptionServices;

namespace Cyvovo.Beldalio.Core.PresentAs
{
    class OSGSlopeAnnotationSymbolPresenter : IPresentRenderHandlerAsDwg, IDisposable
    {
        public static ILog m_log = LogManager.GetLogger(typeof(OSGSlopeAnnotationSymbolPresenter));

        public override string RenderHandlerClassId { get { return ""; } }

        protected int m_index;

        [HandleProcessCorruptedStateExceptions]
        public List<AlignedSlope> BuildSlopeData(Model.QuadriFeatureItem featureItem, SlopeAnnotationSymbolDrawingAttributes da)
        {
            // No query parameters are passed here, unlike the cross-slope presenter, and there is
            // no try block, so failures propagate to the caller.
            AlignmentElement element = AlignmentElementCacheManager.GetInstance(featureItem.Model).GetAlignmentElement(featureItem.FeatureId);

            SlopeAnnotationBuilder.SlopeAnnotationParam param = new SlopeAnnotationBuilder.SlopeAnnotationParam();

            param.textOffset = da.SlopeText.Offset;
            param.interval = da.SlopeDetails.MaxSlopeInterval;
            param.sizeFactor = da.SlopeLine.SizeFactor;

            return new SlopeAnnotationBuilder().Build(featureItem, element, param);
        }

        /// <summary>
        /// Always returns exactly three lists: index 0 below MidSlopeFrom, 1 within the range
        /// inclusive of both ends, 2 above MidSlopeTo; source order is kept inside each list and an
        /// empty source gives three empty lists.
        /// </summary>
        public List<List<AlignedSlope>> SeparateSlopeData(List<AlignedSlope> source, SlopeAnnotationSymbolDrawingAttributes da)
        {
            List<List<AlignedSlope>> slopeList = new List<List<AlignedSlope>>();
            slopeList.Add(new List<AlignedSlope>());
            slopeList.Add(new List<AlignedSlope>());
            slopeList.Add(new List<AlignedSlope>());

            double midMin = da.SlopeDetails.MidSlopeFrom;
            double midMax = da.SlopeDetails.MidSlopeTo;

            foreach (AlignedSlope item in source)
            {
                double slope = item.slopeValue;

                int index;
                // With a range of 2 to 5, slope 1.5 goes to 0, 2 and 5 go to 1, and 5.1 goes to 2;
                // a NaN slope fails both comparisons and lands in 1. If MidSlopeFrom exceeds
                // MidSlopeTo, the middle list stays empty.
                if (slope < midMin)
                {
                    index = 0;
                }
                else if (slope > midMax)
                {
                    index = 2;
                }
                else
                {
                    index = 1;
                }

                slopeList[index].Add(item);
            }

            return slopeList;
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
