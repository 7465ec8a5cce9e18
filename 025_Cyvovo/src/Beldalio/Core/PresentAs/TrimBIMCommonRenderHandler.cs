/*
 * Generic TrimBIM render handler whose drawing attributes default to a new Attr instance.
 * BeginRendering creates a presenter bound to a layer on the TrimBIM target and appends the
 * target's occlusion filter. BeginRenderObject then sets that presenter's origin, placement and
 * object, and hands the object to the shared CommonRenderManager. BeginRendering must run before
 * BeginRenderObject, since the presenter it creates is read there.
 */
using System;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Beldalio.Core.UI;

namespace Cyvovo.Beldalio.Core.PresentAs
{
    public class TrimBIMCommonRenderHandler<Attr> : RenderHandlerBase where Attr : DrawingAttributes, new()
    {
        /// <summary>
        /// Filled on first read of DrawingAttributes; setting it to null makes the next read create
        /// a fresh default Attr.
        /// </summary>
        protected DrawingAttributes m_DrawAttrs = null;
        private String m_Name;
        private String m_Desc;
        private TrimBIMPresenter m_Presenter;
        public TrimBIMCommonRenderHandler(String name, String desc)
        {
            this.m_Name = name;
            this.m_Desc = desc;
            // The constructor installs the placeholder filter, so the handler has a filter before
            // any rendering pass.
            SetDummyFilter();
        }
        public override DrawingAttributes DrawingAttributes
        {
            get
            {
                if (m_DrawAttrs == null)
                {
                    m_DrawAttrs = new Attr();
                }

                return m_DrawAttrs;
            }
            set
            {
                m_DrawAttrs = value;
            }
        }

        public override String Description
        {
            get
            {
                return m_Desc;
            }
        }

        public override String Name
        {
            get
            {
                return m_Name;
            }
        }

        /// <summary>
        /// Set a filter able to do the job, but which actually does nothing
        /// </summary>
        protected void SetDummyFilter()
        {
            // The filter is given this handler; the occlusion filter is later appended after it in
            // BeginRendering.
            this.setFilter(new QuadriToDrawPrimitiveFilter(this));
        }


        public override void BeginRendering(IRenderTarget renderTarget)
        {
            // Requires a TrimBIMRenderTarget, since the target's members are read on the following
            // lines.
            TrimBIMRenderTarget target = renderTarget as TrimBIMRenderTarget;
            // A new presenter and layer are made for each rendering pass, replacing the previous
            // pass's presenter.
            m_Presenter = new TrimBIMPresenter();
            m_Presenter.RenderTarget = target;
            m_Presenter.Layer = target.CreateLayerHandle(this);
            this.AppendFilter((RenderFilter)m_Presenter.RenderTarget.OcclusionRenderFilter);
        }

        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
        {
            TrimBIMRenderTarget target = m_Presenter.RenderTarget;
            Point3D objectCenter = objectItem.BoundingBox.Center;
            Tekla.Common.Geometry.Vector3 origin = new Tekla.Common.Geometry.Vector3();
            // With a custom origin all three coordinates come from it; otherwise the bounding box
            // center is used with Z forced to 0, so a center of (10,20,5) gives (10,20,0).
            origin.X = target.UseCustomOrigin ? target.CustomOrigin.X : objectCenter.X;
            origin.Y = target.UseCustomOrigin ? target.CustomOrigin.Y : objectCenter.Y;
            origin.Z = target.UseCustomOrigin ? target.CustomOrigin.Z : 0.0;
            m_Presenter.Origin = origin;
            // the global transform (not including the local placement on this object),
            // using the custom origin if we have one, inverted to displace correctly,
            // combined with our own placement, displaced so that it remains pointing at its origin
            m_Presenter.LocalPlacement = new Tekla.Common.Geometry.AffineTransform3(Tekla.Common.Geometry.UnitVector3.UnitX,
                                                           Tekla.Common.Geometry.UnitVector3.UnitY,
                                                           Tekla.Common.Geometry.UnitVector3.UnitZ,
                                                           target.UseCustomOrigin ? Tekla.Common.Geometry.Vector3.Zero :
                                                              origin - target.ComputeGlobalPlacement(objectItem));

            m_Presenter.ObjectItem = objectItem;
            // The manager is shared, so its Presenter must be reassigned before each Render call
            // to point at this handler's presenter.
            var quadriToPrimitiveManager = CommonRenderManager.GetInstance();
            quadriToPrimitiveManager.Presenter = m_Presenter;
            // Reading DrawingAttributes here creates the default Attr if none was set; the method
            // reports success unconditionally.
            quadriToPrimitiveManager.Render(objectItem, this.DrawingAttributes);
            return true;
        }

        /// <summary>
        /// Accepts every object item.
        /// </summary>
        public override bool CanRender(IObjectItem objectItem)
        {
            return true;
        }

        /// <summary>
        /// No per-pass cleanup; the presenter stays until the next BeginRendering replaces it.
        /// </summary>
        public override void EndRendering()
        {

        }

        public override void EndRenderObject(IObjectItem objectItem, TraversalType traversalType)
        {

        }
    }
}
