/*
 * Defines the render targets that carry native DWG database, layer table and block table pointers
 * through a rendering pass, plus a small holder of sampling defaults. DWGRenderTarget holds those
 * pointers, the viewport, the drawing area and a cancellation object created on first read, and
 * BeginRendering resets its layer counter for each pass. LongSectionRenderTarget adds a baseline
 * item, a section model built from that baseline with default left and right offsets, and a
 * current section index. SectionModel stays null until initSectionModel or its setter assigns it.
 */
using System;

using Microsoft.Win32.SafeHandles;
using Quadri.Math;

using log4net;
using Cyvovo.Core.Log;
using System.Windows.Forms;

using QuadriBase = Cyvovo.Core.Model.Quadri;
using Cyvovo.Core.IO;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Core.ProjectUtils;

namespace Cyvovo.Novapoint.Core.PresentAs
{
   public class SamplingParameter
   {
       public uint NumSeg = 30;

       public double Step = 1;

       public uint Tessellation = 50;
       
       public SamplingParameter()
       {

       }

       /// <summary>
       /// Restores exactly the field initializer values (30, 1, 50). Change both places together,
       /// or a reset object will differ from a newly constructed one.
       /// </summary>
       public void Reset()
       {
           NumSeg = 30;
           Step = 1;
           Tessellation = 50;
       }
   }
    public class DWGRenderTarget : Cyvovo.Core.UI.ObjectRenderSystem.IRenderTarget
    {
        public unsafe OdDbDatabase* Database;
        public unsafe OdDbLayerTable* LayerTable;
        public PresentAsDwgOptions Options;
        protected unsafe OdDbBlockTableRecord* BlockTable;

        /// <summary>
        /// Starts every native pointer at null. Nothing here opens a file or database, so the
        /// pointers stay null until something assigns them.
        /// </summary>
        public unsafe DWGRenderTarget()
        {
            Database = null;
            LayerTable = null;
            this.BlockTable = null;
            m_file = null;
            m_databasePtr = null;
            m_layerTablePtr = null;
            m_blockTablePtr = null;
        }

        #region IRenderTarget Members
        public virtual CancelRendering CancelRendering
        {
            get
            {
                // Created on the first read and reused afterwards, so every caller of one target
                // shares the same cancellation object.
                if (null == m_CancelRendering)
                {
                    m_CancelRendering = new DefaultCancelRenderingImpl();
                }

                return m_CancelRendering;
            }
        }

        public virtual Cyvovo.Core.Math.ViewportBase Viewport
        {
            get
            {
                return m_viewport;
            }
            set
            {
                m_viewport = value;
            }
        }

        public virtual DrawingArea DrawingArea
        {
            get
            {
                return m_drawingArea;
            }
            set
            {
                m_drawingArea = value;
            }
        }
        #endregion

        public virtual void BeginRendering()
        {
            // Restarts the layer counter at zero for each pass, so counting does not carry over
            // from an earlier pass on the same target.
            m_layerIndex = 0;
        }

        public virtual void EndRendering()
        {
        }

        #region Members
        protected ILog m_log;
        protected IUserLog m_userLog;

        protected unsafe NativeDwgFile* m_file;
        protected unsafe NativeDwgDatabase* m_databasePtr;
        protected unsafe NativeLayerTable* m_layerTablePtr;
        protected unsafe NativeBlockTable* m_blockTablePtr;

        protected uint m_layerIndex;

        private Cyvovo.Core.Math.ViewportBase m_viewport;
        private DrawingArea m_drawingArea;
        CancelRendering m_CancelRendering;
        #endregion
    }

    public class LongSectionRenderTarget : DWGRenderTarget, ILongSectionRenderTarget
    {

        #region ILongSectionRenderTarget Members

        public virtual Cyvovo.Novapoint.Core.UI.BaseLineObjectItem BaseLineItem {
            set {
                m_BaseLineObjectItem = value;
                }
            get {
                return m_BaseLineObjectItem;
                }
            }

        public virtual ISectionModel SectionModel {
            set {
                m_SectionModel = value;
                }
            get {
                return m_SectionModel;
                }
            }


        public virtual int CurrentSectionIndex {
            get
            {
                return m_CurrentSectionIndex;
            }
            set
            {
                // Stored as given, with no range check against the section model.
                m_CurrentSectionIndex = value;        
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Stores the baseline, then builds the section model with the left and right offsets from
        /// LongSectionSettings, passed in that order. It returns false when no model was built.
        /// SectionModel is assigned even on failure, so a failed call replaces any earlier model
        /// with null.
        /// </summary>
        public bool initSectionModel(LongSectionBaseLine baseLine)
        {
            this.BaseLineItem = baseLine;
            double rightOffset = LongSectionSettings.Default.DefaultRightOffset;
            double leftOffset = LongSectionSettings.Default.DefaultLeftOffset;

            this.SectionModel = ISectionModel.FromBaseLineObjectItem(this.BaseLineItem, leftOffset, rightOffset);
           
            return this.SectionModel != null;
        }

        /// <summary>
        /// Casts taskDef to the core Quadri model type to reach its Model, so a task definition of
        /// any other type throws InvalidCastException. It then delegates to
        /// LongSectionPresentationOpener, passing the serializer, the model and taskDef, to get an
        /// existing or new baseline.
        /// </summary>
        public static Cyvovo.Novapoint.Core.UI.LongSectionBaseLine createOrFindSectionBaselineInModel(QuadriTaskDefinition taskDef,
            Cyvovo.Novapoint.Core.IO.LongSectionTaskSerializer taskSz)
        {
            return Cyvovo.Novapoint.Core.PresentationTools.TaskPerformers.LongSectionPresentationOpener.CreateOrFindBaselineInModel(
                taskSz, ((QuadriBase)taskDef).Model, taskDef);
        }
        #endregion

        #region Members
        private BaseLineObjectItem m_BaseLineObjectItem;
        private ISectionModel m_SectionModel;
        private int m_CurrentSectionIndex;
        #endregion

    }
}
