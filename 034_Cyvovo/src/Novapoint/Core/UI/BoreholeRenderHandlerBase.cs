/*
 * Draws a borehole as one line with per-point colors. Render asks a helper method to fill a point
 * list and a color list for a feature, then passes both lists to the subclass's
 * drawLineWithColors. The helper methods live on a type in another assembly and are found by
 * reflection. The constructor stores them in static fields the first time they are null, so later
 * instances reuse them. Private wrappers invoke them as static methods with a null target.
 */
using System;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.UI;
using System.Collections.Generic;
using System.Drawing;
using Cyvovo.Core.Math;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Base class for borehole render handlers
    /// </summary>
    public abstract class BoreholeRenderHandlerBase : RenderHandlerBase, IDrawPrimitive
    {
        /// <summary>
        /// Type.GetType returns null when the type or assembly cannot be found, so GetMethod then
        /// throws. isSucceeded stays false, and the base part is disposed before the exception
        /// propagates.
        /// </summary>
        public BoreholeRenderHandlerBase()
            : base()
        {
            var isSucceeded = false;
            try
            {
                if (null == GetAssociatedBoreholeInvestigationFeaturesFn)
                {
                    GetAssociatedBoreholeInvestigationFeaturesFn = Type.GetType("Cyvovo.Novapoint.Core.UI.GeoSuiteBoreholeHelper, Novapoint.Core.UI.GeoSuiteRenderHandlers").GetMethod("GetAssociatedBoreholeInvestigationFeatures");
                }
                if (null == FindDeepestBoreholeInvestigationFn)
                {
                    FindDeepestBoreholeInvestigationFn = Type.GetType("Cyvovo.Novapoint.Core.UI.GeoSuiteBoreholeHelper, Novapoint.Core.UI.GeoSuiteRenderHandlers").GetMethod("FindDeepestBoreholeInvestigation");
                }
                if (null == CalculateBoreholeGeometryAndColorsFn)
                {
                    CalculateBoreholeGeometryAndColorsFn = Type.GetType("Cyvovo.Novapoint.Core.UI.GeoSuiteBoreholeHelper, Novapoint.Core.UI.GeoSuiteRenderHandlers").GetMethod("CalculateBoreholeGeometryAndColorsManaged");
                }
                isSucceeded = true;
            }
            finally
            {
                if (!isSucceeded)
                    base.Dispose(true);
            }
        }

        /// <summary>
        /// Stored as given. Render passes it to the geometry helper cast to DrawingAttrsBase, which
        /// yields null for other attribute types.
        /// </summary>
        protected DrawingAttributes m_DrawingAttrs;
        /// <summary>
        /// Static and shared by all instances, so after a successful lookup they are not resolved
        /// again.
        /// </summary>
        private static MethodBase GetAssociatedBoreholeInvestigationFeaturesFn = null;
        private static MethodBase FindDeepestBoreholeInvestigationFn = null;
        private static MethodBase CalculateBoreholeGeometryAndColorsFn = null;


        /*******************************************************************************
          Methods
          =======
          ******************************************************************************/


        /// <summary>
        /// Method to be implemented by child classes. Draw the borehole line using the supplied points and colors.
        /// </summary>
        /// <param name="boreholeLinePoints"></param>
        /// <param name="boreholeLineColors"></param>
        protected abstract void drawLineWithColors(List<Point3D> boreholeLinePoints, List<Color> boreholeLineColors);

        /*******************************************************************************
          Overrides
          =========
          ******************************************************************************/

        #region Access

        public override string Name
        {
            get
            {
                return "Borehole";
            }
        }

        public override DrawingAttributes DrawingAttributes
        {
            get
            {
                return m_DrawingAttrs;
            }
            set
            {
                m_DrawingAttrs = value;
            }
        }


        #endregion Access
        #region Specific traversal methods

        /// <summary>
        /// Accepts every visitor; EndDrawVisitor has nothing to undo.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool BeginDrawVisitor(string visitorId)
        {
            return true;
        }

        public override void EndDrawVisitor(string visitorId)
        {
        }
        #endregion

        #region draw methods

        /// <summary>
        /// Items that are not QuadriFeatureItem are skipped without Begin or End. EndRenderObject
        /// runs even when BeginRenderObject refused, but it is skipped if the helper or
        /// drawLineWithColors throws.
        /// </summary>
        public override void Render(IObjectItem objectItem, Cyvovo.Core.UI.ObjectRenderSystem.RenderArgs args)
        {
            if (objectItem is QuadriFeatureItem item)
            {
                if (BeginRenderObject(objectItem, args, TraversalType.FEATURE_TRAVERSAL))
                {
                    var boreholeLinePoints = new List<Point3D>();
                    var boreholeLineColors = new List<Color>();
                    // The lists are reference objects passed through the reflection argument
                    // array, so the helper fills the same lists that are drawn next.
                    CalculateBoreholeGeometryAndColors(item, boreholeLinePoints, boreholeLineColors, m_DrawingAttrs as DrawingAttrsBase);
                    drawLineWithColors(boreholeLinePoints, boreholeLineColors);
                }
                EndRenderObject(objectItem, TraversalType.FEATURE_TRAVERSAL);
            }
        }
        #endregion



        private static List<QuadriFeatureItem> GetAssociatedBoreholeInvestigationFeatures(QuadriFeatureItem featureItem)
        {
            // A null target is used because the resolved method is static; the result is cast, so
            // a different return type throws.
            return (List<QuadriFeatureItem>)GetAssociatedBoreholeInvestigationFeaturesFn.Invoke(null, new object[] { featureItem });
        }

        private static QuadriFeatureItem FindDeepestBoreholeInvestigation(List<QuadriFeatureItem> boreholeInvestigations)
        {
            return (QuadriFeatureItem)FindDeepestBoreholeInvestigationFn.Invoke(null, new object[] { boreholeInvestigations });
        }

        private static void CalculateBoreholeGeometryAndColors(QuadriFeatureItem featureItem, List<Point3D> boreholeLinePoints, List<Color> boreholeLineColors, DrawingAttrsBase attrs)
        {
            // The invoke result is discarded; the outputs come back only through the two lists.
            CalculateBoreholeGeometryAndColorsFn.Invoke(null, new object[] { featureItem,
                                                                             boreholeLinePoints,
                                                                             boreholeLineColors,
                                                                             attrs });
        }

        /// <summary>
        /// Passes the disposing flag through unchanged to the base class.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
            }
            else
            {
                base.Dispose(false);
            }
        }
    } // End class BoreholeRenderHandlerBase

} // End namespace
