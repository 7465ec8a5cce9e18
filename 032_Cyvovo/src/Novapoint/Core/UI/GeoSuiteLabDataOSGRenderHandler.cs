using log4net;
using System;
using System.Reflection;
using Cyvovo.Novapoint.Core.QuadriModel;
using Cyvovo.Novapoint.Core.UI.OSG;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Class for rendering <see cref="QuadriLabdataItem"/>
    /// </summary>
    public class GeoSuiteLabDataOSGRenderHandler : OSGRenderHandlerBase
    {
        /// <summary>
        /// The attribute id of the lab data depth attribute
        /// </summary>
        private const int ATTRIB_LABDATA_LABDEPTH = 2001037;

        /// <summary>
        /// The m log
        /// </summary>
        private ILog m_Log;

        /// <summary>
        /// The m drawing attributes
        /// </summary>
        private GeoSuiteLabDataOSGDrawingAttributes m_drawingAttributes = null;

        /// <summary>
        /// The m symbol
        /// </summary>
        private readonly OsgNodeRefPtr m_Symbol = new OsgNodeRefPtr();

        /// <summary>
        /// The m texture
        /// </summary>
        private OsgTexture2DWrapper m_Texture = null;

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"></param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                try {
                    // The finally block makes sure the symbol reference is released even if the
                    // base dispose throws.
                    base.Dispose(true);
                }
                finally {
                    m_Symbol.Dispose();
                }
            } else {
                // On the finalizer path m_Symbol is left alone; its own finalizer releases its
                // count.
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Gets or sets the drawing attributes.
        /// </summary>
        /// <value>
        /// The drawing attributes.
        /// </value>
        public override Cyvovo.Core.UI.ObjectRenderSystem.DrawingAttributes DrawingAttributes {
            get {
                if (null == m_drawingAttributes) {
                    // Created on first read, so a getter never returns null before a value has
                    // been set.
                    m_drawingAttributes = new GeoSuiteLabDataOSGDrawingAttributes();
                }
                return m_drawingAttributes;
            }
            set {
                // Anything that is not a lab data attribute set turns into null, and the next line
                // then throws NullReferenceException.
                m_drawingAttributes = value as GeoSuiteLabDataOSGDrawingAttributes;
                m_drawingAttributes.Dirty = true;
            }
        }

        /// <summary>
        /// Determines whether this instance can render the object item.
        /// </summary>
        /// <param name="objectItem">The object item.</param>
        /// <returns>
        ///   <c>true</c> if this instance can render the specified object item; otherwise, <c>false</c>.
        /// </returns>
        public override unsafe bool CanRender(Cyvovo.Core.Model.IObjectItem objectItem)
        {
            if (objectItem is QuadriFeatureItem qfi) {
                //First check so we can not display the wrong features types.
                Cyvovo.Novapoint.Core.QuadriFeatureTypeItem Ftype = qfi.FeatureType.SuperType;
                if (Ftype != null) {
                    // The feature is rejected only when a super type exists and it differs; a
                    // feature with no super type passes on to the extent check.
                    if (Ftype.FeatureTypeId != 1500051)
                        return false;
                }


                // The native feature set pointer is valid only while qfi is alive; the extent test
                // alone decides the result.
                bool insideextends = global::Module1.IsInsideExtents((nvdb.FeatureSet*)((IntPtr)qfi.GetFeatureSetPtr()).ToPointer());
                GC.KeepAlive(this);
                if (insideextends) {
                    return true;
                } else {
                    return false;
                }
            } else {
                GC.KeepAlive(this);
                return false;
            }
        }
        public virtual void SetupLocationalFeatureData(Cyvovo.Core.Model.IObjectItem objectItem)
        {

        }

        /// <summary>
        /// Clears the scene graph.
        /// </summary>
        public override unsafe void ClearSceneGraph()
        {
            // Throws if neither the getter nor the setter of DrawingAttributes has run yet,
            // because the field stays null until then.
            m_drawingAttributes.Dirty = true;
            // Assigning null releases the count held on the cached symbol, so the next build
            // creates a new one.
            m_Symbol.op_Assign(null);
            m_Texture = null;


            base.ClearSceneGraph();
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name {
            // The base name is used as the resource key; a missing key gives null.
            get { return GeoSuiteBoreholeHelper.ResourceManager.GetString(base.Name, GeoSuiteBoreholeHelper.Culture); }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public override string Description {
            get { return GeoSuiteBoreholeHelper.ResourceManager.GetString(base.Description, GeoSuiteBoreholeHelper.Culture); }
        }
        private double GetLabDataDepthAttribute(QuadriFeatureItem feature)
        {
            QuadriBaseAttribute attrdepth = null;
            if (null == feature)
                return 0.0;

            // The logger is looked up on every call.
            log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

            attrdepth = null;

            // A missing depth attribute is logged as an error and read as depth 0, so the point is
            // drawn at the feature's reference level and not skipped.
            if (false == feature.Attributes.TryGetAttribute(ATTRIB_LABDATA_LABDEPTH, out attrdepth)) {
                string featurename = feature.Name;
                Logger.ErrorFormat("getAttributeFailed on feature :{0}", featurename);
                return 0.0;
            } else {
                QuadriDoubleAttribute dattr = attrdepth as QuadriDoubleAttribute;
                if (null == dattr) {
                    // An attribute of the wrong type also gives 0.0.
                    string errmsg = attrdepth.ToString();
                    Logger.ErrorFormat("Unexpected attribute type for LabData depth attribute:{0}", errmsg);
                    return 0.0;
                } else
                    return dattr.Value;
            }
        }

    }
}
