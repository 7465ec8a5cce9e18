/*
 * Collects cross-section content for DWG output. initSectionModel finds or creates the task's
 * baseline and builds a section model with default left and right offsets. It then adds the object
 * set of every display pair applied from the task. addEntity hands each entity and the native
 * matrix to Module1.epb when the matrix is set, then passes the entity to the base target.
 * updateBox widens the tracked Y range only while CalculateBox is on. The matrix is owned by this
 * object and freed on Dispose or from the finalizer.
 */
using Cyvovo.Novapoint.Core.PresentationTools.TaskPerformers;
using System;
using System.Collections.Generic;
using System.Drawing;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    public class CrossSectionRenderTarget : DWGRenderTarget, ICrossSectionRenderTarget, IDisposable
    {
        /// <summary>
        /// Native matrix that addEntity passes to Module1.epb when it is not null. The constructor
        /// sets it to null, and ReleaseMatrix frees it.
        /// </summary>
        protected unsafe OdGeMatrix3d* m_matrix;
        protected int m_numRow;
        protected int m_numCol;
        protected double m_x0;
        protected double m_y0;

        private BaseLineObjectItem baselineItem_ = null;
        private ISectionModel sectionModel_ = null;

        public virtual BaseLineObjectItem BaseLineItem
        {
            get { return baselineItem_; }
            set { baselineItem_ = value; }
        }
        public virtual ISectionModel SectionModel
        {
            get { return sectionModel_; }
            set { sectionModel_ = value; }
        }

        private int currentSectionIndex_ = 0;
        public virtual int CurrentSectionIndex
        {
            get { return currentSectionIndex_; }
            set { currentSectionIndex_ = value; }
        }
        private bool calBox_ = false;

        public bool CalculateBox
        {
            get { return calBox_; }
            set { calBox_ = value; }
        }

        // calculated size of the box.
        private double minY_ = double.MaxValue;
        /// <summary>
        /// Starts at double.MinValue while minY_ starts at double.MaxValue. The first updateBox
        /// call with CalculateBox on therefore sets both to that y, and MinY greater than MaxY
        /// means nothing has been recorded.
        /// </summary>
        private double maxY_ = double.MinValue;

        public double MinY
        {
            get { return minY_; }
            set { minY_ = value; }
        }
        public double MaxY
        {
            get { return maxY_; }
            set { maxY_ = value; }
        }

        bool drawAllSection_ = false;

        public bool DrawAllSection
        {
            get { return drawAllSection_; }
            set { drawAllSection_ = value; }
        }

        /// <summary>
        /// Only the y coordinate is tracked; x and z are ignored. With CalculateBox off it returns
        /// false and changes nothing. Otherwise y values 3 and then -1 leave MinY at -1 and MaxY at
        /// 3.
        /// </summary>
        public bool updateBox(double x, double y, double z)
        {
            if (calBox_)
            {
                minY_ = Math.Min(minY_, y);
                maxY_ = Math.Max(maxY_, y);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Replaces the inherited loggers with ones named for this type.
        /// </summary>
        public CrossSectionRenderTarget()
        {
            m_log = log4net.LogManager.GetLogger(typeof(CrossSectionRenderTarget));
            m_userLog = Cyvovo.Core.Log.UserLogManager.GetLogger(typeof(CrossSectionRenderTarget));

            unsafe
            {
                m_numRow = m_numCol = 0;
                m_x0 = m_y0 = 0.0;
                m_matrix = null;
            }
        }

        /// <summary>
        /// Runs Dispose(false), which still frees the native matrix.
        /// </summary>
        ~CrossSectionRenderTarget()
        {
            Dispose(false);
        }

        public override unsafe void addEntity(OdDbEntity *ent, OdDbLayerTableRecord *layer, Color color)
        {
            // Module1.epb gets the entity and matrix before the base call, so the base target
            // receives the entity after that call.
            if(m_matrix!=null)
                Module1.epb(ent, m_matrix);
            base.addEntity(ent, layer, color);
        }

        public bool initSectionModel(QuadriTaskDefinition taskDef, CrossSectionTaskSerializer taskSz)
        {
            CrossSectionBaseLine baseLine = CrossSectionPresentationOpener.CreateOrFindBaselineInModel(taskSz, taskDef.Model, taskDef);
            if (baseLine == null)
            {
                // Returns without setting BaseLineItem or SectionModel when no baseline can be
                // created or found.
                return false;
            }
            this.BaseLineItem = baseLine;

            double left = CrossSectionSettings.Default.DefaultLeftOffset;
            double right = CrossSectionSettings.Default.DefaultRightOffset;
            this.SectionModel = ISectionModel.FromBaseLineObjectItem(baseLine, left, right);

            List<SourceDisplayDataPair> displayPairs = new List<SourceDisplayDataPair>();
            PresentationOpenerBase.ApplyData(taskSz, taskDef, displayPairs);
            foreach (SourceDisplayDataPair displayPair in displayPairs)
            {
                // The query is ensured and the display refreshed before its ObjectSet is read and
                // added to the section model.
                displayPair.EnsureDisplayQuery();
                displayPair.Display.ForceUpdate();
                this.SectionModel.AddObjects(displayPair.Display.ObjectSet);
            }

            return this.SectionModel != null;
        }

        /// <summary>
        /// Performs the same baseline lookup as initSectionModel but stores nothing on an instance.
        /// </summary>
        public static CrossSectionBaseLine createOrFindSectionBaselineInModel(QuadriTaskDefinition taskDef, CrossSectionTaskSerializer taskSz)
        {
            CrossSectionBaseLine baseLine = CrossSectionPresentationOpener.CreateOrFindBaselineInModel(taskSz, taskDef.Model, taskDef);
            return baseLine;
        }

        #region Dispose
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // Both branches end in ReleaseMatrix; the managed path goes through DisposeManaged.
            if (disposing)
                DisposeManaged();
            else
                ReleaseMatrix();
        }
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion

        private unsafe void ReleaseMatrix()
        {
            global::OdGeMatrix3d* d = this.m_matrix;
            if (d != null)
            {
                global::Module1.delete(d, 128UL);
            }
            // Keeps this object reachable until the native delete has returned, so the finalizer
            // cannot run during it.
            System.GC.KeepAlive(this);
        }

        private void DisposeManaged()
        {
            this.ReleaseMatrix();
        }
    }
}
