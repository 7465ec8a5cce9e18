/*
 * Renders GeoSuite lime-cement data into OpenSceneGraph section views, wraps raw scene-graph node
 * pointers, and supplies the plugin that hands out section render handlers. The handler's calls
 * run in order: BeginRendering binds the section target and builds the render helper,
 * BeginRenderObject resets the per-object geometry map, sectionIndex selects the section, and
 * EndRendering clears the held pointers and closes the helper. The plugin accepts only targets
 * that are both section and OSG targets, and builds its factory list on first use. OsgRefPtr
 * passes each node it takes on to Module1.ekp and each node it drops to Module1.ekq.
 */
namespace Cyvovo.Novapoint.Core.UI
{
    using System;
    using System.Collections.Generic;
    using Cyvovo.Core.Model;
    using Cyvovo.Core.UI.ObjectRenderSystem;
    using Cyvovo.Novapoint.Core.UI.OSG;
    using Quadri.CogoModel;
    using Quadri.Features;
    using Quadri.Math;
    using Quadri.SectionModel;
    using Cyvovo.Core.CoordinateOperations;
    using Cyvovo.Core.Math;
    using Cyvovo.Core.Math.Geometry.Shapes;
    using Cyvovo.Core.Math.Geometry.Shapes.Topology;
    using GeoSuite.Core;
    using GeoSuite.Cad;
    using log4net;
    using GeoSuite.Core.Data.Settings;
    using GeoSuite.Core.Data.Entities;

    public partial class GeoSuiteSectionOSGLimeCementHandler : SectionPointRenderHandlerBase, IDrawSectionPrimitive, IOsgRenderHandler
    {

        #region OSG render handler members

        /// <summary>
        /// Set only when the target given to BeginRendering is an OsgRenderTargetBase, and cleared
        /// again by EndRendering.
        /// </summary>
        private OsgRenderTargetBase m_OsgRenderTarget;
        private LayerNodeWrapper m_SectionNode;
        private uint m_TargetSection;

        /// <summary>
        /// These holders are created once with the handler and only have their pointers cleared in
        /// EndRendering; Dispose frees the holders themselves.
        /// </summary>
        private readonly GeometryRefPtr m_Geometry = new GeometryRefPtr();
        private readonly VertexArrayRefPtr m_Vertices = new VertexArrayRefPtr();
        private readonly IndexArrayRefPtr m_Indices = new IndexArrayRefPtr();

        private osg.PrimitiveSet.Mode m_PrimitiveMode;
        private OsgStateSetWrapper m_Material;

        private OSGRenderHandlerHelper m_renderHelper;

        #endregion // OSG render handler members
        unsafe private LineString2D* m_sectionBaseline = null;
        private Dictionary<UInt64, Texture2DRefPtr> m_featureTextureMap = null;
        /// <summary>
        /// Replaced with an empty map for each object in BeginRenderObject, so entries never carry
        /// over from one object to the next.
        /// </summary>
        private Dictionary<Int32, List<GeometryRefPtr>> m_GeometriesInSection;
        private ILog m_Log;
        /// <summary>
        /// Typed copy of the attributes; the DrawingAttributes property keeps the base field
        /// m_DrawAttrs pointing at the same instance.
        /// </summary>
        private GeoSuiteLimeCementDrawingAttributes m_DrawingAttributes;
        private ISectionRenderTarget m_SectionRenderTarget;


#region DrawingAttributes

        public override string Description
        {
            get
            {
                return "GeoSuite Section OSG LimeCement Render Handler";
            }
        }

        public override bool Enabled
        {
            set
            {
                // Reads the field once so the null check and the call use the same helper; before
                // BeginRendering has found an OSG target there is no helper, and only the base
                // flag is set.
                OSGRenderHandlerHelper helper = m_renderHelper;
                if (null != helper)
                {
                    helper.Enabled = value;
                }

                base.Enabled = value;
            }
        }


        public override void BeginRendering(IRenderTarget renderTarget)
        {
            base.BeginRendering(renderTarget);
            // Both casts use as, so a target that is not an ISectionRenderTarget leaves both
            // fields null and no helper is built.
            m_SectionRenderTarget = renderTarget as ISectionRenderTarget;
            m_OsgRenderTarget = m_SectionRenderTarget as OsgRenderTargetBase;
            if (null != m_OsgRenderTarget)
            {
                // A new helper is made for each rendering pass; if a pass has no OSG target,
                // m_renderHelper keeps whatever the previous pass left.
                m_renderHelper = new OSGRenderHandlerHelper(m_OsgRenderTarget, this);
                m_renderHelper.BeginRendering();
            }
        }


        unsafe public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
        {
            m_renderHelper.BeginRenderObject(objectItem, args);

            m_GeometriesInSection = new Dictionary<Int32, List<GeometryRefPtr>>();
            return true;
        }


        public override bool sectionIndex(UInt32 sectionIndex)
        {
            m_TargetSection = sectionIndex;
            // Passes the index on to the section target as an int, so the target's current section
            // follows this handler.
            m_SectionRenderTarget.CurrentSectionIndex = (int)sectionIndex;
            return true;
        }

        public override void currentSectionItem(ISectionItemWrapper sectionItem)
        {

        }

        public override unsafe void EndRendering()
        {
            // Pointers are cleared before the helper ends its pass; the holder objects stay alive
            // for the next pass.
            m_OsgRenderTarget = null;
            m_Geometry.op_Assign(null);
            m_Vertices.op_Assign(null);
            m_Indices.op_Assign(null);
            m_renderHelper.EndRendering();
        }

        public override DrawingAttributes DrawingAttributes
        {
            get
            {
                // Builds default attributes lazily on first read, and again after the setter
                // received null or an attributes object of another type.
                if (null == m_DrawingAttributes)
                {
                    m_DrawingAttributes = new GeoSuiteLimeCementDrawingAttributes();
                }
                // Keeps the base class's field in step with the typed field on every read.
                m_DrawAttrs = m_DrawingAttributes;
                return m_DrawingAttributes;
            }
            set
            {
                // A value of any other attributes type becomes null here; the next read of the
                // getter then replaces it with a fresh default.
                GeoSuiteLimeCementDrawingAttributes attrs = value as GeoSuiteLimeCementDrawingAttributes;
                m_DrawingAttributes = attrs;
                m_DrawAttrs = attrs;
            }
        }

        public override string Name
        {
            get
            {
                return "LimeCement";
            }
        }

        #endregion // DrawingAttributes

        /// <summary>
        /// Managed disposal runs base, indices, vertices, then geometry; each step sits in the
        /// finally of the one before, so a throw in one still lets the later ones run. On the
        /// finalizer path only the base class is told, and the holders are not touched.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    base.Dispose(true);
                }
                finally
                {
                    try
                    {
                        m_Indices.Dispose();
                    }
                    finally
                    {
                        try
                        {
                            m_Vertices.Dispose();
                        }
                        finally
                        {
                            m_Geometry.Dispose();
                        }
                    }
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

    }
}
namespace Cyvovo.Novapoint.Core.UI.OSG
{
    using System;

    /// <summary>
    /// Wraps a raw FeatureNode pointer; identity is the pointer address, so two wrappers around the
    /// same node hash, compare and test equal alike.
    /// </summary>
    unsafe public sealed class OsgRefPtr : Cyvovo.Core.Model.IObjectBase, IDisposable
    {
        FeatureNode* _referenced;
        public OsgRefPtr(FeatureNode* ptr)
        {
            _referenced = ptr;
            // A null pointer is stored without any call. GC.KeepAlive keeps the wrapper reachable
            // until the native call returns, so its finalizer cannot run meanwhile.
            if (_referenced != null) { global::Module1.ekp((osg.Referenced*)(_referenced)); }
            GC.KeepAlive(this);
        }

        public FeatureNode* GetPointer()
        {
            return _referenced;
        }

        /// <summary>
        /// Assigning the pointer already held does nothing. Otherwise the new pointer goes to
        /// Module1.ekp before the old one goes to Module1.ekq; replacing A with B calls ekp(B) then
        /// ekq(A), and op_Assign(null) while holding A calls only ekq(A). Returns this, so calls
        /// can be chained.
        /// </summary>
        public OsgRefPtr op_Assign(FeatureNode* ptr)
        {
            FeatureNode* tmp = _referenced;
            if (tmp != ptr)
            {
                tmp = _referenced;
                _referenced = ptr;
                if (ptr != null) { global::Module1.ekp((osg.Referenced*)(ptr)); }
                GC.KeepAlive(this);
                if (tmp != null) { global::Module1.ekq((osg.Referenced*)(tmp)); }
                GC.KeepAlive(this);
            }
            return this;
        }

        public IntPtr IntPtr
        {
            get;
        }

        public override int GetHashCode()
        {
            return ((long)_referenced).GetHashCode();
        }

        /// <summary>
        /// Orders wrappers by pointer address; any other IObjectBase type throws ArgumentException,
        /// where Equals returns false instead.
        /// </summary>
        public int CompareTo(Cyvovo.Core.Model.IObjectBase irhs)
        {
            if (irhs.GetType() == (typeof(OsgRefPtr)))
            {
                return ((long)_referenced).CompareTo((long)((OsgRefPtr)irhs)._referenced);
            }
            else
            {
                throw new ArgumentException("object is not a OsgRefPtr<" + typeof(OsgRefPtr) + ">");
            }
        }

        public bool Equals(Cyvovo.Core.Model.IObjectBase irhs)
        {
            if (irhs.GetType() == (typeof(OsgRefPtr)))
            {
                return ((long)_referenced).Equals((long)((OsgRefPtr)irhs)._referenced);
            }
            return false;
        }

        /// <summary>
        /// Nulls the field after passing it on, so a second call finds null and makes no call.
        /// </summary>
        void unref()
        {
            if (_referenced != null) { global::Module1.ekq((osg.Referenced*)(_referenced)); }
            GC.KeepAlive(this);
            _referenced = null;
        }


        /// <summary>
        /// Both helpers act on the given pointer without changing the one held.
        /// </summary>
        protected void AddReference(FeatureNode* ptr)
        {
            if (ptr != null) { global::Module1.ekp((osg.Referenced*)(ptr)); }
            GC.KeepAlive(this);
        }
        protected void unref(FeatureNode* ptr)
        {
            if (ptr != null) { global::Module1.ekq((osg.Referenced*)(ptr)); }
            GC.KeepAlive(this);
        }

        #region destructor

        /// <summary>
        /// The finalizer and Dispose both reach unref; the disposing flag makes no difference here.
        /// </summary>
        ~OsgRefPtr()
        {
            Dispose(false);
        }

        protected void Dispose(bool disposing)
        {
            this.unref();
        }

        #endregion destructor

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            // SuppressFinalize stops the finalizer from running unref again after an explicit
            // Dispose.
            System.GC.SuppressFinalize(this);
        }

        #endregion // IDisposable Members
    }
}
namespace Cyvovo.Novapoint.Core.UI
{
    using System;
    using System.Collections.Generic;
    using System.Resources;
    using Cyvovo.Core.UI.ObjectRenderSystem;
    using Cyvovo.Novapoint.Core.UI.OSG;

    /// <summary>
    /// Render plugin that serves five section handler factories to OSG section targets.
    /// </summary>
    public class GeoSuiteSectionRenderPlugin : IRenderPlugin
    {
        private object _Owner;
        private bool _Enabled;
        private string _Name;

        public GeoSuiteSectionRenderPlugin()
        {
            m_Factories = null;
        }

        /// <summary>
        /// A target must implement ISectionRenderTarget and also be an OsgRenderTargetBase; either
        /// one alone is rejected.
        /// </summary>
        public virtual bool AppliesTo(IRenderTarget target)
        {
            return ((target as ISectionRenderTarget != null) && (target as OsgRenderTargetBase != null));

        }

        /// <summary>
        /// Linear search by exact, case-sensitive string match; the first factory whose
        /// RenderHandlerType equals the argument wins, and null is returned when none does.
        /// </summary>
        public virtual IRenderHandlerFactory GetRenderHandlerFactoryForType(string renderHandlerType)
        {
            ensureFactoriesInitialized();

            foreach (IRenderHandlerFactory factory in m_Factories)
            {
                if (renderHandlerType == factory.RenderHandlerType)
                {
                    return factory;
                }
            }
            return null;
        }

        /// <summary>
        /// Lists the handler types in factory order; a new list is built on each call, so callers
        /// may change it without affecting the plugin.
        /// </summary>
        public virtual List<string> GetSupportedDrawingAttributesTypes()
        {
            List<string> types = new List<string>();
            ensureFactoriesInitialized();
            foreach (IRenderHandlerFactory factory in m_Factories)
            {
                types.Add(factory.RenderHandlerType);
            }
            return types;
        }

        public virtual DrawingAttributes CreateDefaultDrawingAttributesForType(string type)
        {
            // Returns null for every type, including the supported ones.
            return null;
        }

        public virtual object Owner
        {
            get
            {
                return _Owner;
            }
            set
            {
                _Owner = value;
            }
        }

        public virtual bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                _Enabled = value;
            }

        }

        public virtual string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        /// <summary>
        /// Builds the factory list once, on first need; the order set here is the search order used
        /// by GetRenderHandlerFactoryForType.
        /// </summary>
        private void ensureFactoriesInitialized()
        {
            if (null == m_Factories)
            {
                m_Factories = new List<IRenderHandlerFactory>();
                m_Factories.Add(new GeoSuiteSectionOSGSymbolHandlerFactory());
                m_Factories.Add(new GeoSuiteSectionOSGBoreholeHandlerFactory());
                m_Factories.Add(new GeoSuiteSectionOSGDiagramHandlerFactory());
                m_Factories.Add(new GeoSuiteSectionOSGLimeCementHandlerFactory());
                m_Factories.Add(new GeoSuiteSectionOSGEnvironmentHandlerFactory());
            }
        }

        private List<IRenderHandlerFactory> m_Factories;


        /// <summary>
        /// Static, so one resource manager and one culture setting are shared by all plugin
        /// instances.
        /// </summary>
        private static ResourceManager m_manager = null;
        private static System.Globalization.CultureInfo m_resourceCulture = null;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // Created on first access from the DefaultOSGResources resources in the executing
                // assembly.
                if (m_manager == null)
                {
                    m_manager = new ResourceManager("Cyvovo.Novapoint.Core.UI.DefaultOSGResources", System.Reflection.Assembly.GetExecutingAssembly());
                }
                return m_manager;
            }
        }

        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return m_resourceCulture;
            }
            set
            {
                m_resourceCulture = value;
            }
        }
    }
}
