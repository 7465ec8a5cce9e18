/*
 * Shared base of the long-section and cross-section render models. It stores the base line item
 * and the left and right offsets, then calls init, and the subclasses supply object storage,
 * section counts and section lookups. The bulk operations here are built from the subclasses'
 * AddObject and RemoveObject: adding a collection adds each item, and dirtying an object removes
 * and re-adds it. Bounds takes the union of the per-object bounds over AllObjects.
 */
using Cyvovo.Novapoint.Core.QuadriModel;
using Cyvovo.Core.Exceptions;

using System.Collections.Generic;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.Modeler.Sections;
using Cyvovo.Novapoint.Core.Modeler.TinSurface;
using Cyvovo.Novapoint.Core.Modeler.Extrusion;

namespace Cyvovo.Novapoint.Core.UI {
    /// <summary>
    ///   Base class for the section render models.
    /// </summary>
    /// <seealso cref="LongSectionRenderModel">
    /// </seealso>
    /// <seealso cref="CrossSectionRenderModel">
    /// </seealso>
    internal abstract partial class SectionRenderModelBase : ISectionModel {
        /// <summary>
        ///   Constructs the render model by passing in the basic parameters.
        /// </summary>
        /// <param name="baseLineObjectItem">
        ///   a BaseLineObjectItem
        /// </param>
        /// <param name="leftOffset">
        ///   Offset from base line being the left boundary of the section area
        /// </param>
        /// <param name="rightOffset">
        ///   Offset from base line being the right boundary of the section area
        /// </param>
        public SectionRenderModelBase (BaseLineObjectItem baseLineObjectItem, double leftOffset, double rightOffset) {
            // These fields are set before init is called, so init sees them. Subclass fields are
            // still unassigned at this point, because subclass constructors run after this one.
            this.m_BaseLineObjectItem = baseLineObjectItem;
            this.m_LeftOffset = leftOffset;
            this.m_RightOffset = rightOffset;
            this.init ();
        }

        #region ISectionModel Members

        public abstract void RemoveObject (IObjectItem oItem);

        public abstract void AddObject (IObjectItem oItem);

        public virtual void AddObjects (ObjectCollection objects) {
            foreach (IObjectItem oItem in objects) {
                this.AddObject (oItem);
            }
        }

        /// <summary>
        /// Items that are not IObjectItem become null through the as cast, and both subclass
        /// AddObject overrides skip null.
        /// </summary>
        public virtual void AddObjects (IObjectSet objects) {
            for (int index = 0; index < objects.Count; index++) {
                this.AddObject (objects.GetItem (index) as IObjectItem);
            }
        }

        /// <summary>
        /// Removes and then re-adds the object; in both subclasses it comes back with a null
        /// section model, so its section data is dropped.
        /// </summary>
        public virtual void DirtyObject (IObjectItem obj) {
            this.RemoveObject (obj);
            this.AddObject (obj);
        }

        public virtual void DirtyObjects (ObjectCollection objects) {
            foreach (IObjectItem obj in objects) {
                this.DirtyObject (obj);
            }
        }

        /// <summary>
        /// Loops over AllObjects, which both subclasses return as a fresh list, so removing and
        /// re-adding objects inside the loop does not disturb the enumeration.
        /// </summary>
        public virtual void Dirty () {
            foreach (IObjectItem o in this.AllObjects) {
                this.DirtyObject (o);
            }
        }

        public abstract void HasObjectDataInSection (IObjectItem oItem, uint sectionIndex);

        public abstract uint NumSections ();

        public abstract uint NumItemsByObject (IObjectItem obj, uint sectionIndex);

        public abstract ISectionWrapper GetSectionFor (int objId, uint sectionIndex);

        public abstract ISectionItemWrapper GetSectionItemFor (IObjectItem obj, uint sectionIndex,
            uint sectionItemIndex);

        public virtual BaseLineObjectItem BaseLineItem {
            get {
                return this.m_BaseLineObjectItem;
            }

        }

        public virtual double Start {
            get {
                return this.m_Start;
            }

        }

        public virtual double TotalLength {
            get {
                return this.m_TotalLength;
            }

        }

        public virtual double LeftOffset {
            get {
                return m_LeftOffset;
            }

        }

        public virtual double RightOffset {
            get {
                return m_RightOffset;
            }

        }

        public abstract LineString2D SketchedBaseLine {
            get;

        }
    

        public abstract double SectionsInterval {
            get;

        }

        public abstract BoundingBox3D GetObjectBounds (IObjectItem item);

        /// <summary>
        /// Starts with no box, takes the first non-null object bounds as they are and adds later
        /// ones with +=. Null objects and null bounds are skipped, and the result is null when no
        /// object has bounds. For two objects with boxes A and B, the result is A + B.
        /// </summary>
        public virtual BoundingBox3D Bounds () {
            BoundingBox3D bounds = null;
            foreach (IObjectItem iObjectItem in this.AllObjects) {
                if (null != iObjectItem) {
                    BoundingBox3D objectBounds = this.GetObjectBounds (iObjectItem);
                    if (null != objectBounds) {
                        if (null == bounds) {
                            bounds = objectBounds;
                        }
                        else {
                            bounds += objectBounds;
                        }
                    }
                }
            }
            return bounds;
        }

        public abstract Matrix3D GetSectionMatrix (uint sectionIndex);

        public abstract BoundingBox3D GetSectionBounds (uint sectionIndex);

        public abstract BoundingBox3D GetSectionTransformedBounds (uint sectionIndex);

        protected abstract List<IObjectItem> AllObjects {
            get;
        }

        #endregion

        /// <summary>
        /// Sets the total length from the base line item's sketched line. An m_FromOffset of -1.0
        /// leaves m_Start unchanged, and any other value becomes the start.
        /// </summary>
        private void initBySketchedLine () {
            this.m_TotalLength = this.BaseLineItem.SketchedBaseLine.GetLength ();
            double start = this.m_FromOffset;
            if (start != -1.0) {
                this.m_Start = start;
            }
        }

        protected BaseLineObjectItem m_BaseLineObjectItem;
        protected double m_FromOffset;
        protected double m_ToOffset;
        protected double m_Start;
        protected double m_LeftOffset;
        protected double m_RightOffset;
        protected double m_TotalLength;
        protected double m_ShownLength;
        protected double m_ShowMidX;
        /// <summary>
        /// The logger is named after ISectionModel rather than this class and is shared by all
        /// section models.
        /// </summary>
        protected static log4net.ILog m_Log = log4net.LogManager.GetLogger (typeof (ISectionModel));
    }
}
