/*
 * Draws boreholes in section views through an OSG render target, and defines reference-holding
 * wrappers around native OSG texture, geometry, vertex-array and index-array pointers.
 * BeginRendering keeps the section target and, when that target is OSG-backed, creates and starts
 * a helper. BeginRenderObject and EndRendering call that helper, so BeginRendering must come first
 * with an OSG target. For each object, BeginRenderObject starts an empty geometry map,
 * sectionIndex pushes the chosen index to the target, and EndRendering drops the target, the
 * native references and the helper's rendering. Each wrapper takes a reference when it gains a
 * pointer and gives it back when it changes or is disposed, so each reference taken is matched by
 * one release.
 */
using System;
using System.Collections.Generic;
using log4net;
using osg;
using Quadri.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI.OSG;
using MtrlSet = Cyvovo.Novapoint.Core.UI.OSG.OsgStateSetWrapper;
using OsgRenderHandlerHelper = Cyvovo.Novapoint.Core.UI.OSG.OSGRenderHandlerHelper;
using FeatureTexMap = System.Collections.Generic.Dictionary<ulong, Cyvovo.Novapoint.Core.UI.OSG.Texture2DRefPtr>;
using AxesGrp = System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Cyvovo.Novapoint.Core.UI.OSG.GeometryRefPtr>>;
namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Renders boreholes in section views using OSG.
    /// </summary>
    public class GeoSuiteSectionOSGBoreholeHandler : SectionPointRenderHandlerBase, IDrawSectionPrimitive, OSG.IOsgRenderHandler
    {
        /// <summary>
        /// Logger field; no shown method writes to it.
        /// </summary>
        private ILog m_Log;
        /// <summary>
        /// Typed copy of the drawing attributes, created on first read of DrawingAttributes and
        /// kept in step with the base class field m_DrawAttrs.
        /// </summary>
        private GeoSuiteBoreholeDrawingAttributes m_DrawingAttributes;
        /// <summary>
        /// Set by BeginRendering from the render target; it is null when the target is not a
        /// section target, and sectionIndex writes through it.
        /// </summary>
        private ISectionRenderTarget m_SectionRenderTarget;
        private OsgRenderTargetBase m_OsgRenderTarget;
        private LayerNodeWrapper m_SectionNode;
        /// <summary>
        /// Last index passed to sectionIndex, kept as the unsigned value that was received.
        /// </summary>
        private UInt32 m_TargetSection;
        /// <summary>
        /// Holders of native OSG objects; EndRendering empties them and Dispose(true) disposes
        /// them.
        /// </summary>
        private readonly GeometryRefPtr m_Geometry;
        private readonly VertexArrayRefPtr m_Vertices;
        private readonly IndexArrayRefPtr m_Indices;
        private PrimitiveSet.Mode m_PrimitiveMode;
        private MtrlSet m_Material;
        private OsgRenderHandlerHelper m_renderHelper;
        /// <summary>
        /// Raw native pointer to a 2D line string; the garbage collector does not track it.
        /// </summary>
        private unsafe LineString2D* m_sectionBaseline;
        /// <summary>
        /// Maps a ulong key to a held texture pointer.
        /// </summary>
        private FeatureTexMap m_featureTextureMap;
        /// <summary>
        /// Replaced with an empty map at the start of every object, so geometry lists from an
        /// earlier object never carry over.
        /// </summary>
        private AxesGrp m_GeometriesInSection;

        /// <summary>
        /// Managed dispose path; it passes straight to OnFinalizing so both dispose paths run the
        /// same cleanup.
        /// </summary>
        private void OnDisposing()
        {
            OnFinalizing();
        }

        /// <summary>
        /// Cleanup shared by Dispose(true) and Dispose(false); it must not touch other managed
        /// objects, because the finalizer path also calls it.
        /// </summary>
        private void OnFinalizing()
        {
        }

        /// <summary>
        /// Gets the friendly description of this rendering handler.
        /// </summary>
        /// <value>A string containing a friendly description of this rendering handler.</value>
        public override string Description => "GeoSuite Section OSG Borehole Render Handler";

        /// <summary>
        /// Gets or sets a value indicating whether or not this rendering handler is enabled.
        /// </summary>
        /// <value>A true or false value indicating whether or not this rendering handler is enabled.</value>
        public override bool Enabled { set { if (null != m_renderHelper) m_renderHelper.Enabled = value; base.Enabled = value; } }
        /// <summary>
        /// Begin the rendering.
        /// </summary>
        /// <param name="renderTarget">The rendering target.</param>
        public override void BeginRendering(IRenderTarget renderTarget)
        {
            // The base class is told first, and then the target is inspected.
            base.BeginRendering(renderTarget);
            // The `as` casts give null rather than throw, so a non-section target leaves both
            // fields null and no helper is made. Any earlier OSG target is still replaced.
            this.m_SectionRenderTarget = renderTarget as ISectionRenderTarget;
            OsgRenderTargetBase targetBase = this.m_SectionRenderTarget as OsgRenderTargetBase;
            this.m_OsgRenderTarget = targetBase;
            if (null != targetBase)
            {
                // The helper is created only for an OSG target. It gets this handler so it can
                // call back into it, and its Enabled flag is kept in step by the Enabled setter.
                OsgRenderHandlerHelper renderHelper = new OsgRenderHandlerHelper(targetBase, this);
                this.m_renderHelper = renderHelper;
                renderHelper.BeginRendering();
            }
        }

        /// <summary>
        /// Begins rendering an object.
        /// </summary>
        /// <param name="objectItem">The object item to be rendered.</param>
        /// <param name="args">An object containing the draw settings for the object.</param>
        /// <param name="traversalType">This defines the traversal type of the geometryor metadata that is to be rendered next.</param>
        /// <returns>A true or false value indicating whether or not the object should be rendered.</returns>
        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
        {
            // Forwards the object and its draw settings to the helper first. It always returns
            // true, so every object is rendered.
            m_renderHelper.BeginRenderObject(objectItem, args);
            m_GeometriesInSection = new AxesGrp();
            return true;
        }

        /// <summary>
        /// Present the new section index value to the rendering process.
        /// </summary>
        /// <param name="sectionIndex">The section index on the given section that should be rendered.</param>
        /// <returns>
        /// A true or false value indicating whether or not to proceed with rendering of the section.
        /// </returns>
        public override bool sectionIndex(uint sectionIndex)
        {
            // The unsigned index is stored as received, and the target gets an int cast. In an
            // unchecked context, values above int.MaxValue wrap to negative, while index 3 stays
            // 3.
            m_TargetSection = sectionIndex;
            m_SectionRenderTarget.CurrentSectionIndex = (int) sectionIndex;
            // Always continues with the section.
            return true;
        }
        /// <summary>
        /// Provide the current section item pointer.
        /// </summary>
        /// <param name="sectionItem">The section item.</param>
        public override void currentSectionItem(ISectionItemWrapper sectionItem)
        {

        }

        /// <summary>
        /// Ends the rendering process.
        ///<para>Free resources here</para>
        /// </summary>
        public override unsafe void EndRendering()
        {
            // Drops the target reference so a later pass has to get it again from BeginRendering.
            this.m_OsgRenderTarget = null;
            // avoid memory leaks
            m_Geometry.op_Assign(null);
            // Assigning null releases the native reference each holder kept. A holder that is
            // already empty returns at once, so calling this twice changes nothing.
            m_Vertices.op_Assign(null);
            m_Indices.op_Assign(null);
            // The helper ends last, after the native objects have been given up.
            m_renderHelper.EndRendering();
        }

        /// <summary>
        /// Gets or sets a reference to an object containing the drawing attributes.
        /// </summary>
        /// <value>A reference to an object containing the drawing attributes.</value>
        public override DrawingAttributes DrawingAttributes
        {
            get
            {
                // Lazy default: the first read with no attributes set creates a fresh
                // GeoSuiteBoreholeDrawingAttributes.
                if (m_DrawingAttributes == null)
                {
                    m_DrawingAttributes = new GeoSuiteBoreholeDrawingAttributes();
                }
                // Writes the base class field m_DrawAttrs too, so both fields point at the same
                // instance.
                return m_DrawAttrs = m_DrawingAttributes;
            }
            // A value of another type becomes null through `as`, which clears both fields. The
            // next get then makes a new default instead of returning null.
            set => m_DrawingAttributes = (m_DrawAttrs = value as GeoSuiteBoreholeDrawingAttributes);
        }

        /// <summary>
        /// Gets the name assigned to this render handler.
        /// </summary>
        public override string Name => "Borehole";

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// class is reclaimed by garbage collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed path: each step sits in a finally so that an exception in one step still
            // lets the base dispose and all three native holders run. The holders are released in
            // the order index, vertex, geometry.
            if (disposing)
            {
                try
                {
                    OnDisposing();
                }
                finally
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
            }
            else
            {
                // Finalizer path: only OnFinalizing and the base run here. The holders are managed
                // objects with their own finalizers, which release their pointers.
                try
                {
                    OnFinalizing();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}

namespace Cyvovo.Novapoint.Core.UI.OSG
{
    /// <summary>
    /// Holds a reference to a native OSG Texture2D, compares and hashes by pointer address, and
    /// gives the reference back when disposed or finalized.
    /// </summary>
    public sealed class Texture2DRefPtr : IObjectBase, IDisposable
    {
        private unsafe osg.Texture2D* _referenced;

        /// <summary>
        /// Takes a reference on a non-null pointer so the native texture outlives the caller's own
        /// reference. A null pointer takes nothing.
        /// </summary>
        public unsafe Texture2DRefPtr(osg.Texture2D* ptr)
        {
            _referenced = ptr;
            osg.Texture2D* referenced = _referenced;
            if (referenced != null)
            {
                global::Module1.ReferencedRef((osg.Referenced*)referenced);
            }
            // GC.KeepAlive keeps this wrapper reachable until the native call returns, so its
            // finalizer cannot unref the pointer while that call is running.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Runs only if Dispose was not called, because Dispose suppresses finalization.
        /// </summary>
        ~Texture2DRefPtr()
        {
            Dispose(false);
        }

        public System.IntPtr IntPtr { get; }

        /// <summary>
        /// Two wrappers around the same native object give the same hash, which fits Equals,
        /// because both compare the address.
        /// </summary>
        public sealed override unsafe int GetHashCode()
        {
            long address = (long)_referenced;
            return address.GetHashCode();
        }

        /// <summary>
        /// Orders by raw address. A wrapper of another type throws ArgumentException, and a null
        /// argument throws NullReferenceException from GetType.
        /// </summary>
        public unsafe int CompareTo(IObjectBase irhs)
        {
            if (irhs.GetType() == typeof(Texture2DRefPtr))
            {
                long address = (long)_referenced;
                return address.CompareTo((long)(irhs as Texture2DRefPtr)._referenced);
            }

            throw new ArgumentException("object is not a OsgRefPtr<" + typeof(Texture2DRefPtr) + ">");
        }

        /// <summary>
        /// Equal only when both are Texture2DRefPtr over the same address; any other type gives
        /// false instead of throwing.
        /// </summary>
        public unsafe bool Equals(IObjectBase irhs)
        {
            if (irhs.GetType() == typeof(Texture2DRefPtr))
            {
                long address = (long)_referenced;
                return address.Equals((long)(irhs as Texture2DRefPtr)._referenced);
            }

            return false;
        }

        /// <summary>
        /// Releases the referenced object.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            // The disposing flag is ignored, because both paths only give back the one native
            // reference.
            Release();
        }

        /// <summary>
        /// Releases the referenced object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed after the release so the finalizer cannot unref a second
            // time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns the raw pointer without taking a reference. The pointer stays valid only while
        /// this wrapper or another holder keeps its reference.
        /// </summary>
        public unsafe osg.Texture2D* @get()
        {
            return _referenced;
        }

        private unsafe void Release()
        {
            osg.Texture2D* referenced = _referenced;
            if (referenced != null)
            {
                global::Module1.ReferencedUnref((osg.Referenced*)referenced);
            }
            GC.KeepAlive(this);
            // Clearing the field after the unref makes a second Release a no-op.
            _referenced = null;
        }

        /// <summary>
        /// Changes the count of the given pointer only; _referenced is left alone. Each call should
        /// be matched by one unref.
        /// </summary>
        protected unsafe void @ref(osg.Texture2D* ptr)
        {
            if (ptr != null)
            {
                global::Module1.ReferencedRef((osg.Referenced*)ptr);
            }
            GC.KeepAlive(this);
        }

        protected unsafe void unref(osg.Texture2D* ptr)
        {
            if (ptr != null)
            {
                global::Module1.ReferencedUnref((osg.Referenced*)ptr);
            }
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Holds a reference to a native OSG Geometry. Unlike the texture wrapper, it can start empty
    /// and be repointed with op_Assign.
    /// </summary>
    public sealed class GeometryRefPtr : IObjectBase, IDisposable
    {
        private unsafe osg.Geometry* _referenced;

        /// <summary>
        /// Copy constructor: it shares the other wrapper's pointer and takes its own reference, so
        /// each copy releases once on dispose.
        /// </summary>
        public unsafe GeometryRefPtr(GeometryRefPtr rhs)
        {
            _referenced = rhs._referenced;
            osg.Geometry* referenced = _referenced;
            if (referenced != null)
            {
                global::Module1.ReferencedRef((osg.Referenced*)referenced);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Starts empty; Release and Dispose on an empty holder do nothing.
        /// </summary>
        public unsafe GeometryRefPtr()
        {
            _referenced = null;
        }

        ~GeometryRefPtr()
        {
            Dispose(false);
        }

        /// <summary>
        /// Assigning the pointer already held returns at once with counts unchanged. Otherwise the
        /// new pointer is referenced before the old one is unreferenced. Example: holding A and
        /// assigning B raises B by one and then lowers A by one, while assigning null lowers A
        /// only.
        /// </summary>
        public unsafe GeometryRefPtr op_Assign(osg.Geometry* ptr)
        {
            osg.Geometry* previous = _referenced;
            if (previous == ptr)
            {
                return this;
            }

            _referenced = ptr;
            if (ptr != null)
            {
                global::Module1.ReferencedRef((osg.Referenced*)ptr);
            }
            GC.KeepAlive(this);
            // The old pointer is released after the new one is stored and referenced, so an object
            // reachable only through the old one is not freed before the new reference exists.
            if (previous != null)
            {
                global::Module1.ReferencedUnref((osg.Referenced*)previous);
            }
            GC.KeepAlive(this);
            return this;
        }

        public System.IntPtr IntPtr { get; }

        /// <summary>
        /// Gives the same raw pointer as get, with no reference taken.
        /// </summary>
        public unsafe osg.Geometry* op_MemberSelection()
        {
            return _referenced;
        }

        public unsafe osg.Geometry* @get()
        {
            return _referenced;
        }

        public sealed override unsafe int GetHashCode()
        {
            long address = (long)_referenced;
            return address.GetHashCode();
        }

        /// <summary>
        /// Same address ordering rule as the texture wrapper, checked against GeometryRefPtr.
        /// </summary>
        public unsafe int CompareTo(IObjectBase irhs)
        {
            if (irhs.GetType() == typeof(GeometryRefPtr))
            {
                long address = (long)_referenced;
                return address.CompareTo((long)(irhs as GeometryRefPtr)._referenced);
            }

            throw new ArgumentException("object is not a OsgRefPtr<" + typeof(GeometryRefPtr) + ">");
        }

        public unsafe bool Equals(IObjectBase irhs)
        {
            if (irhs.GetType() == typeof(GeometryRefPtr))
            {
                long address = (long)_referenced;
                return address.Equals((long)(irhs as GeometryRefPtr)._referenced);
            }

            return false;
        }

        /// <summary>
        /// Gives back the held reference and empties the holder; this is what Dispose runs.
        /// </summary>
        private unsafe void Release()
        {
            osg.Geometry* referenced = _referenced;
            if (referenced != null)
            {
                global::Module1.ReferencedUnref((osg.Referenced*)referenced);
            }
            GC.KeepAlive(this);
            _referenced = null;
        }

        /// <summary>
        /// Adjusts only the given pointer's count and leaves the held pointer unchanged.
        /// </summary>
        protected unsafe void @ref(osg.Geometry* ptr)
        {
            if (ptr != null)
            {
                global::Module1.ReferencedRef((osg.Referenced*)ptr);
            }
            GC.KeepAlive(this);
        }

        protected unsafe void unref(osg.Geometry* ptr)
        {
            if (ptr != null)
            {
                global::Module1.ReferencedUnref((osg.Referenced*)ptr);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Releases the referenced object.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            Release();
        }

        /// <summary>
        /// Releases the referenced object.
        /// </summary>
        public void Dispose()
        {
            // Disposing empties the holder, so a later op_Assign can still fill it again.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Holds a reference to a native OSG vertex array, with the same assign, compare and release
    /// rules as GeometryRefPtr but without a copy constructor.
    /// </summary>
    public sealed class VertexArrayRefPtr : IObjectBase, IDisposable
    {
        private unsafe osg.VertexArray* _referenced;

        public unsafe VertexArrayRefPtr()
        {
            _referenced = null;
        }

        ~VertexArrayRefPtr()
        {
            Dispose(false);
        }

        /// <summary>
        /// Same order as the geometry holder: an unchanged pointer is a no-op, and otherwise the
        /// new one is referenced before the old one is released.
        /// </summary>
        public unsafe VertexArrayRefPtr op_Assign(osg.VertexArray* ptr)
        {
            osg.VertexArray* previous = _referenced;
            if (previous == ptr)
            {
                return this;
            }

            _referenced = ptr;
            if (ptr != null)
            {
                global::Module1.ReferencedRef((osg.Referenced*)ptr);
            }
            GC.KeepAlive(this);
            if (previous != null)
            {
                global::Module1.ReferencedUnref((osg.Referenced*)previous);
            }
            GC.KeepAlive(this);
            return this;
        }

        public System.IntPtr IntPtr { get; }

        /// <summary>
        /// Raw access without a reference; the caller must not unref the result.
        /// </summary>
        public unsafe osg.VertexArray* op_MemberSelection()
        {
            return _referenced;
        }

        public unsafe osg.VertexArray* @get()
        {
            return _referenced;
        }

        public sealed override unsafe int GetHashCode()
        {
            long address = (long)_referenced;
            return address.GetHashCode();
        }

        /// <summary>
        /// Compares addresses, so wrappers of the same native array compare as 0.
        /// </summary>
        public unsafe int CompareTo(IObjectBase irhs)
        {
            if (irhs.GetType() == typeof(VertexArrayRefPtr))
            {
                long address = (long)_referenced;
                return address.CompareTo((long)(irhs as VertexArrayRefPtr)._referenced);
            }

            throw new ArgumentException("object is not a OsgRefPtr<" + typeof(VertexArrayRefPtr) + ">");
        }

        /// <summary>
        /// Any argument type other than VertexArrayRefPtr gives false.
        /// </summary>
        public unsafe bool Equals(IObjectBase irhs)
        {
            if (irhs.GetType() == typeof(VertexArrayRefPtr))
            {
                long address = (long)_referenced;
                return address.Equals((long)(irhs as VertexArrayRefPtr)._referenced);
            }

            return false;
        }

        /// <summary>
        /// Unrefs once and nulls the field, so repeated Dispose calls release only one reference.
        /// </summary>
        private unsafe void Release()
        {
            osg.VertexArray* referenced = _referenced;
            if (referenced != null)
            {
                global::Module1.ReferencedUnref((osg.Referenced*)referenced);
            }
            GC.KeepAlive(this);
            _referenced = null;
        }

        /// <summary>
        /// Protected count helpers for the given pointer; they leave _referenced as it is.
        /// </summary>
        protected unsafe void @ref(osg.VertexArray* ptr)
        {
            if (ptr != null)
            {
                global::Module1.ReferencedRef((osg.Referenced*)ptr);
            }
            GC.KeepAlive(this);
        }

        protected unsafe void unref(osg.VertexArray* ptr)
        {
            if (ptr != null)
            {
                global::Module1.ReferencedUnref((osg.Referenced*)ptr);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Releases the referenced object.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            Release();
        }

        /// <summary>
        /// Releases the referenced object.
        /// </summary>
        public void Dispose()
        {
            // Releases the reference now and then stops the finalizer from releasing it again.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Holds a reference to a native OSG index array, with the same lifecycle as the vertex-array
    /// holder.
    /// </summary>
    public sealed class IndexArrayRefPtr : IObjectBase, IDisposable
    {
        private unsafe osg.IndexArray* _referenced;

        public unsafe IndexArrayRefPtr()
        {
            _referenced = null;
        }

        ~IndexArrayRefPtr()
        {
            Dispose(false);
        }

        /// <summary>
        /// Assigning null gives back the held index array, which is how the section handler empties
        /// it at the end of rendering.
        /// </summary>
        public unsafe IndexArrayRefPtr op_Assign(osg.IndexArray* ptr)
        {
            osg.IndexArray* previous = _referenced;
            if (previous == ptr)
            {
                return this;
            }

            _referenced = ptr;
            if (ptr != null)
            {
                global::Module1.ReferencedRef((osg.Referenced*)ptr);
            }
            GC.KeepAlive(this);
            if (previous != null)
            {
                global::Module1.ReferencedUnref((osg.Referenced*)previous);
            }
            GC.KeepAlive(this);
            return this;
        }

        public System.IntPtr IntPtr { get; }

        /// <summary>
        /// Returns the held pointer as is; it is null when empty or after Dispose.
        /// </summary>
        public unsafe osg.IndexArray* op_MemberSelection()
        {
            return _referenced;
        }

        public unsafe osg.IndexArray* @get()
        {
            return _referenced;
        }

        public sealed override unsafe int GetHashCode()
        {
            long address = (long)_referenced;
            return address.GetHashCode();
        }

        /// <summary>
        /// Orders by pointer address; another wrapper type throws ArgumentException.
        /// </summary>
        public unsafe int CompareTo(IObjectBase irhs)
        {
            if (irhs.GetType() == typeof(IndexArrayRefPtr))
            {
                long address = (long)_referenced;
                return address.CompareTo((long)(irhs as IndexArrayRefPtr)._referenced);
            }

            throw new ArgumentException("object is not a OsgRefPtr<" + typeof(IndexArrayRefPtr) + ">");
        }

        /// <summary>
        /// Address equality against another IndexArrayRefPtr; other types give false.
        /// </summary>
        public unsafe bool Equals(IObjectBase irhs)
        {
            if (irhs.GetType() == typeof(IndexArrayRefPtr))
            {
                long address = (long)_referenced;
                return address.Equals((long)(irhs as IndexArrayRefPtr)._referenced);
            }

            return false;
        }

        /// <summary>
        /// Unrefs only a non-null pointer and then clears it, so an empty holder is left unchanged.
        /// </summary>
        private unsafe void Release()
        {
            osg.IndexArray* referenced = _referenced;
            if (referenced != null)
            {
                global::Module1.ReferencedUnref((osg.Referenced*)referenced);
            }
            GC.KeepAlive(this);
            _referenced = null;
        }

        /// <summary>
        /// Adds a count to the given pointer; it should be paired with a later unref call.
        /// </summary>
        protected unsafe void @ref(osg.IndexArray* ptr)
        {
            if (ptr != null)
            {
                global::Module1.ReferencedRef((osg.Referenced*)ptr);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Lowers the given pointer's count; a null pointer is ignored.
        /// </summary>
        protected unsafe void unref(osg.IndexArray* ptr)
        {
            if (ptr != null)
            {
                global::Module1.ReferencedUnref((osg.Referenced*)ptr);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Releases the referenced object.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            Release();
        }

        /// <summary>
        /// Releases the referenced object.
        /// </summary>
        public void Dispose()
        {
            // Releases the reference now; GC.SuppressFinalize then stops the finalizer from
            // releasing it a second time.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
