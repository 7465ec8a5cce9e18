/*
 * Wraps a server task type as either an editable server project or a local project that is not yet
 * on the server. The state fixed at construction decides how the task id and the Project property
 * behave. Assigning a model draws the project's area of interest on it as a temporary boundary
 * object. Lock markers held in ServerLocks are cleared from that model when it is swapped. Changes
 * to the active flag are reported through the Changed event.
 */
using System;
using System.Collections.ObjectModel;
using Divelements.SandGrid.Options;
using Microsoft.WindowsAPICodePack.Shell;
using QuadriBIMClientAPI.Model;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.UI;
using TaskType = QuadriBIMClientAPI.Model.TaskType;
using Polygon2D = Cyvovo.Core.Math.Polygon2D;
using log4net;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    public abstract class ServerProjectTaskType
    {
        private int m_ParentTaskId;
        private QuadriModel m_Model;
        private TempBoundaryObject m_BoundingBox;
        private bool m_IsActive;

        private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public enum ProjectState { Local, EditServerProject}
        public ProjectState State { get; set; }

        /// <summary>
        /// A null serverModel throws. In Local state, taskType must be non-null, because its name
        /// is overwritten with the given name and its coordinate system is copied from the
        /// factory's archive.
        /// </summary>
        protected ServerProjectTaskType(ServerModel serverModel, TaskType taskType, ProjectState state = ProjectState.EditServerProject, string name = "")
        {
            if (serverModel == null)
            {
                throw new ArgumentNullException("serverModel");
            }
            State = state;
            ServerModel = serverModel;
            TaskType = taskType;
            if (state == ProjectState.Local)
            {
                TaskType.Name = name;
                Archive archive = ServerManagerFactory.Instance().getArchive();
                TaskType.SelectionCrit.CoordRefSys = archive.CRS;
            }
        }
        internal ServerModel ServerModel { get; private set; }
        internal bool IsLocalProject { get { return (State == ProjectState.Local); } }


        /// <summary>
        /// Local projects keep their own parent id in a field. Server projects report the wrapped
        /// task's Id and refuse assignment by throwing ArgumentException.
        /// </summary>
        public int ParentTaskId
        {
            get
            {
                if (IsLocalProject)
                {
                    return m_ParentTaskId;
                }
                return TaskType.Id;
            }
            set
            {
                if (IsLocalProject)
                {
                    m_ParentTaskId = value;
                    return;
                }
                throw new ArgumentException("Is a server model cannot edit taskid");
            }
        }
        public TaskType TaskType { get; set; }
        /// <summary>
        /// Throws in Local state. Otherwise it returns null when the wrapped task type is not a
        /// ServerProject.
        /// </summary>
        public ServerProject Project
        {
            get
            {
                if (State == ProjectState.Local)
                {
                    throw new FormatException("Cannot access the Project property while in new or file export state");
                }
                return TaskType as ServerProject;
            }
        }
        /// <summary>
        /// Matches only when both the name and the Id agree. The name comparison is ordinal, so it
        /// is case-sensitive and ignores culture.
        /// </summary>
        public bool IsWrapperForProject(ServerProject serverProject)
        {
            if (serverProject == null)
            {
                return false;
            }
            if (TaskType == null)
            {
                return false;
            }
            return string.CompareOrdinal(TaskType.Name, serverProject.Name) == 0 &&
                   TaskType.Id == serverProject.Id;
        }

        public SelectionCriteria SelectionCrit { get; set; }

        public QuadriModel Model
        {
            get { return m_Model; }
            // Temporary objects must come off the old model before the field is overwritten, or
            // they would stay drawn there with no reference left to remove them.
            set
            {
                RemoveTemporaryDrawingObjects();
                m_Model = value;
                AssignBoundingBoxToModel(m_Model);
            }
        }

        /// <summary>
        /// Items are added by callers through ServerLocks. Removing them from a model leaves them
        /// in this collection.
        /// </summary>
        private readonly Collection<TemporaryLockObject> m_Locks = new Collection<TemporaryLockObject>();
        public Collection<TemporaryLockObject> ServerLocks
        {
            get { return m_Locks; }
        }

        /// <summary>
        /// Does nothing when no model is set.
        /// </summary>
        public void RemoveTemporaryDrawingObjects()
        {
            if (m_Model != null)
            {
                RemoveBoundingBoxFromModel(m_Model);
                RemoveServerLocksFromModel(m_Model);
            }
        }
        private void RemoveServerLocksFromModel(QuadriModel model)
        {
            if (model == null)
            {
                return;
            }
            foreach (TemporaryLockObject lockObject in m_Locks)
            {
                model.TemporaryObjects.RemoveTemporaryObject(lockObject);
            }
        }
        /// <summary>
        /// Adds a boundary only if none exists. RemoveBoundingBoxFromModel nulls the field so the
        /// next model gets a fresh one. Without a task type, nothing is drawn.
        /// </summary>
        private void AssignBoundingBoxToModel(QuadriModel model)
        {
            if ((model == null) || (TaskType == null))
            {
                return;
            }
            if (m_BoundingBox == null)
            {
                // Check that we have a bounding box
                Polygon2D boundingPoly = FindBoundingPolygon(Project);
                m_BoundingBox = new TempBoundaryObject(model, boundingPoly);
                model.TemporaryObjects.AddTemporaryObject(m_BoundingBox);
                m_BoundingBox.Enabled = true;
            }
        }

        /// <summary>
        /// The boundary is disabled and dropped after it is removed, so a later assignment rebuilds
        /// it for the new model.
        /// </summary>
        private void RemoveBoundingBoxFromModel(QuadriModel model)
        {
            if ((model == null) || (m_BoundingBox == null))
            {
                return;
            }
            model.TemporaryObjects.RemoveTemporaryObject(m_BoundingBox);
            m_BoundingBox.Enabled = false;
            m_BoundingBox = null;
        }
        /// <summary>
        /// Returns an empty polygon when there is no project or no selection criteria. Otherwise it
        /// converts the area of interest.
        /// </summary>
        private Polygon2D FindBoundingPolygon(ServerProject project)
        {
            Polygon2D aBoundingPoly = new Polygon2D();
            if (project == null)
            {
                return aBoundingPoly;
            }
            if (project.SelectionCrit == null)
            {
                return aBoundingPoly;
            }
            return ServerUI.ConvertPolygon(project.SelectionCrit.AreaOfInterest);
        }


        public string Description
        {
            get
            {
                return "Get Visual preview presentation from the server.";
            }
        }

        /// <summary>
        /// Returns a new collection each call, holding the model's default queries, or an empty
        /// collection when no model is set.
        /// </summary>
        public Collection<IQuery> FindQueries()
        {
            Collection<IQuery> queries = new Collection<IQuery>();
            if (Model != null)
            {
                foreach (IQuery query in Model.CreateDefaultQueries())
                {
                    queries.Add(query);
                }
            }
            return queries;
        }
        public bool IsActive
        {
            get { return m_IsActive; }
            // Setting the current value again raises no event.
            internal set
            {
                if (value != m_IsActive)
                {
                    m_IsActive = value;
                    NotifyChanged();
                }
            }
        }
        public event EventHandler Changed;
        private void NotifyChanged()
        {
            if (Changed != null)
            {
                Changed(this, new EventArgs());
            }
        }
    }
}
