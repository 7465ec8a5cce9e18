/*
 * Supplies horizontal width dimensions for a feature and converts integer OSG text alignment codes
 * into DWG text alignment modes. BuildDimensions fetches the feature's alignment element from the
 * per-model cache, fills the builder parameters with the dimension text offset and width interval,
 * and returns the built dimensions. Any exception while building is logged and null is returned
 * instead. The static converter writes its two results through pointers so one call yields both
 * the vertical and horizontal mode.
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
using System.Runtime.ExceptionServices;

using log4net;

namespace Cyvovo.Beldalio.Core.PresentAs
{
    class OSGWidthAnnotationSymbolPresenter : IPresentRenderHandlerAsDwg, IDisposable
    {
        public static ILog m_log = LogManager.GetLogger(typeof(OSGWidthAnnotationSymbolPresenter));
        protected int m_index;

        public override string RenderHandlerClassId { get { return ""; } }

        /// <summary>
        /// The locals are declared before the try only so they are all null if an early step
        /// throws; the catch does not read them.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public List<AlignedDimension> BuildDimensions(Model.QuadriFeatureItem featureItem, WidthAnnotationSymbolDrawingAttributes da)
        {
            AlignmentElementCacheManager cacheMgr = null;
            AlignmentElement element = null;
            HorizontalWidthAnnotationBuilder.HorizotalWidthAnnotationParam param = null;
            HorizontalWidthAnnotationBuilder builder = null;
            try
            { 
                cacheMgr = AlignmentElementCacheManager.GetInstance(featureItem.Model);
                element = cacheMgr.GetAlignmentElement(featureItem.FeatureId);

                param = new HorizontalWidthAnnotationBuilder.HorizotalWidthAnnotationParam();
                param.textOffset = da.DimensionText.Offset;
                param.interval = da.WidthDetails.Interval;

                builder = new HorizontalWidthAnnotationBuilder();

                return builder.Build(featureItem, element, param);
            }
            catch (Exception ex)
            {
                m_log.Error(ex.Message, ex);
                return null;
            }

        }

        /// <summary>
        /// Both out pointers must point to writable memory; each is written before the switch, so
        /// any code not listed keeps base and left. Codes 0 to 8 form a 3 by 3 grid: code divided
        /// by 3 picks left, center or right, and the remainder picks top, middle or bottom. For
        /// example, code 7 gives 7 / 3 = 2 (right) and 7 % 3 = 1 (middle).
        /// </summary>
        public unsafe static void OsgTextAlignment2AcadAlignment(int osgAlgin, TextVertMode* verMode, TextHorzMode* horMode)
        {
            *verMode = TextVertMode.kTextBase;
            *horMode = TextHorzMode.kTextLeft;

            switch (osgAlgin)
            {
                case 0:
                *verMode = TextVertMode.kTextTop;
                *horMode = TextHorzMode.kTextLeft;
                break;
                case 1:
                *verMode = TextVertMode.kTextVertMid;
                *horMode = TextHorzMode.kTextLeft;
                break;
                // Code 12 shares the bottom-left result of code 2, as 13 and 14 share those of 5
                // and 8.
                case 2:
                case 12:
                *verMode = TextVertMode.kTextBottom;
                *horMode = TextHorzMode.kTextLeft;
                break;
                case 3:
                *verMode = TextVertMode.kTextTop;
                *horMode = TextHorzMode.kTextCenter;
                break;
                case 4:
                *verMode = TextVertMode.kTextVertMid;
                *horMode = TextHorzMode.kTextCenter;
                break;
                case 5:
                case 13:
                *verMode = TextVertMode.kTextBottom;
                *horMode = TextHorzMode.kTextCenter;
                break;
                case 6:
                *verMode = TextVertMode.kTextTop;
                *horMode = TextHorzMode.kTextRight;
                break;
                case 7:
                *verMode = TextVertMode.kTextVertMid;
                *horMode = TextHorzMode.kTextRight;
                break;
                case 8:
                case 14:
                *verMode = TextVertMode.kTextBottom;
                *horMode = TextHorzMode.kTextRight;
                break;
                // Codes 9 to 11 use the baseline with left, center and right; 9 sets only the
                // vertical mode and relies on the left default written above.
                case 9:
                *verMode = TextVertMode.kTextBase;
                break;
                case 10:
                *verMode = TextVertMode.kTextBase;
                *horMode = TextHorzMode.kTextCenter;
                break;
                case 11:
                *verMode = TextVertMode.kTextBase;
                *horMode = TextHorzMode.kTextRight;
                break;
            }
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
