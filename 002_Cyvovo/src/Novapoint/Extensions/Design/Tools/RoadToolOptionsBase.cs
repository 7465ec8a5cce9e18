using System;
using log4net;
using System.Reflection;
using System.IO;
using System.Windows.Forms;

using Cyvovo.Novapoint.Core;
using Cyvovo.Beldalio.Extensions.Design.Tools;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
	/// <summary>
	/// Road Base build options
	/// </summary>
    public abstract class RoadToolOptionsBase : AlignmentBasedToolOptions
    {
        #region Private fields
        /// <summary>
        /// Road task/operation identification.
        /// </summary>
        private Guid m_RoadTaskGuid;

        /// <summary>
        /// Reference alignment task/operation identification.
        /// </summary>
        private Guid m_ReferenceAlignmentTaskGuid;
        private QuadriDateTime m_ReferenceAlignmentLastModified;
        /// <summary>
        /// Start chandge at which the road is being built.
        /// </summary>
        private double m_StartChainage;

        /// <summary>
        /// End chandge at which the road is being built.
        /// </summary>
        private double m_EndChainage;

        /// <summary>
        /// Start chainage used in road build - this is the value used for real.
        /// </summary>
        private double m_StartChainageLimited;

        /// <summary>
        /// End chainage used in road build - this is the value used for real.
        /// </summary>
        private double m_EndChainageLimited;

        /// <summary>
        /// Flag indicating whether to use limited chainage.
        /// </summary>
        private bool m_IsChainageLimited;

        /// <summary>
        /// Start chainage at which the road is presented to the user.
        /// </summary>
        private string m_StartChainageTextual;

        /// <summary>
        /// End chainage at which the road is presented to the user.
        /// </summary>
        private string m_EndChainageTextual;

        /// <summary>
        /// Start chainage stationing pair.
        /// </summary>
        private StationingPair m_StartChainagePair;

        /// <summary>
        /// End chainage stationing pair.
        /// </summary>
        private StationingPair m_EndChainagePair;

        /// <summary>
        /// Full extension.
        /// </summary>
        private bool m_FullExtension;

        /// <summary>
        /// Flag whether this is the new road tool or we are performing edit on an existing road.
        /// </summary>
        private bool m_IsNewRoadTool;

        /// <summary>
        /// Road task Id.
        /// </summary>
        private string m_RoadTaskId;

        /// <summary>
        /// Flag controlling whether tool controls should be enabled or not (i.e. if they refer to feature, or alignment).
        /// </summary>
        private bool m_EnableControls;

        /// <summary>
        /// Edit mode flag. 
        /// </summary>
        private bool m_IsEditMode;

        /// <summary>
        /// is display chainage is km format
        /// </summary>
        private bool m_IsKm;

        /// <summary>
        /// km format arguments
        /// </summary>
        private string m_KmFormatArguments;

        /// <summary>
        /// Flag specifying whether the road task is tobe built after edit is performed.
        /// </summary>
        private bool m_DoBuild;

        /// <summary>
        /// Flag specifying whether road is created from template and
        /// QTO should be controlled manually by the Road tool
        /// </summary>
        private bool m_IsFromTemplate;

        private bool m_AcceptBuildErrors;

        private string m_ToolTutorial;

        private bool m_ToolTutorialCheck;
        private Version m_TaskVersion;
        /// <summary>
        /// Logging instance.
        /// </summary>
        private static ILog m_Log;
        #endregion Private fields

        #region Public methods

        /// <summary>
        /// Resets options.
        /// </summary>
        public override void Reset()
        {
            // FullExtension, RoadTaskId, AcceptBuildErrors, TaskVersion and CurrentModel are not
            // touched here and keep their values across a reset.
            base.Reset();
            m_RoadTaskGuid = Guid.Empty;
			m_ReferenceAlignmentTaskGuid = Guid.Empty;
		    m_ReferenceAlignmentLastModified = new QuadriDateTime();
            m_StartChainage = 0;
            m_EndChainage = 0;
            // NaN marks an unset limited range. Test it with double.IsNaN, since NaN never equals
            // itself.
            m_StartChainageLimited = double.NaN;
            m_EndChainageLimited = double.NaN;
            m_IsChainageLimited = false;
            m_StartChainageTextual = "";
            m_EndChainageTextual = "";

            m_StartChainagePair = new StationingPair();
            m_EndChainagePair = new StationingPair();

            // Controls start enabled after a reset.
            m_EnableControls = true;
            m_IsNewRoadTool = false;
            m_IsEditMode = false;
            m_IsKm = false;
            m_IsFromTemplate = false;
            m_KmFormatArguments = "";
            // A road is built after edit by default.
            m_DoBuild = true;
            m_ToolTutorial = string.Empty;
            m_ToolTutorialCheck = false;
        }
        #endregion Public methods

        #region Public properties

        /// <summary>
        /// Gets/sets road task/operation identification.
        /// </summary>
        public Guid RoadTaskGuid
        {
            get { return m_RoadTaskGuid; }
            set
            {
                if (value != m_RoadTaskGuid)
                {
                    m_RoadTaskGuid = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// Gets/sets reference alignment task/operation identification.
        /// </summary>
		public Guid ReferenceAlignmentTaskGuid
		{
			get { return m_ReferenceAlignmentTaskGuid; }
			set
			{
				if (value != m_ReferenceAlignmentTaskGuid)
				{
					m_ReferenceAlignmentTaskGuid = value;
					NotifyChange();
				}
			}
		}

        public QuadriDateTime ReferenceAlignmentLastModified
        {
            get { return m_ReferenceAlignmentLastModified; }
            set
            {
                // Stored without a change notification, unlike most setters here.
                if (value != m_ReferenceAlignmentLastModified)
                {
                    m_ReferenceAlignmentLastModified = value;
                }
            }
        }
        public string ToolTutorial
        {
            get { return m_ToolTutorial; }
            set
            {
                if (value != ToolTutorial)
                {
                    m_ToolTutorial = value;
                    NotifyChange();
                }
            }
        }

        public bool ToolTutorialCheck
        {
            get { return m_ToolTutorialCheck; }
            set
            {
                if (value != ToolTutorialCheck)
                {
                    m_ToolTutorialCheck = value;
                    NotifyChange();
                }
            }
        }


        /// <summary>
        /// Gets/sets start chainage as a double value.
        /// </summary>
        public double StartChainage
        {
            get { return m_StartChainage; }
            set
            {
                if (value != StartChainage)
                {
                    m_StartChainage = value;
                    // Setting the numeric value also overwrites the textual one using the current
                    // culture. Setting the text never updates the number.
                    m_StartChainageTextual = m_StartChainage.ToString();
                    NotifyChange();
                }
            }

        }

        /// <summary>
        /// Gets/sets end chainage as a double value.
        /// </summary>
        public double EndChainage
        {
            get { return m_EndChainage; }
            set
            {
                if (value != EndChainage)
                {
                    m_EndChainage = value;
                    m_EndChainageTextual = m_EndChainage.ToString();
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// Gets/sets start chainage limited as a double value.
        /// </summary>
        public double StartChainageLimited
        {
            get { return m_StartChainageLimited; }
            // Limited chainages change silently, without notification.
            set { m_StartChainageLimited = value; }
        }

        /// <summary>
        /// Gets/sets end chainage limited as a double value.
        /// </summary>
        public double EndChainageLimited
        {
            get { return m_EndChainageLimited; }
            set { m_EndChainageLimited = value; }
        }

        /// <summary>
        /// Gets/sets a flag indicating whether to use limited chainage.
        /// </summary>
        public bool IsChainageLimited
        {
            get { return m_IsChainageLimited; }
            set
            {
                if (value != m_IsChainageLimited)
                {
                    m_IsChainageLimited = value;
                    NotifyChange();
                }
            }

        }

        /// <summary>
        /// Gets/sets start chainage as a textual value.
        /// </summary>
        public string StartChainageTextual
        {
            get { return m_StartChainageTextual; }
            set
            {
                if (value != StartChainageTextual)
                {
                    m_StartChainageTextual = value;
                    NotifyChange();
                }

            }

        }

        /// <summary>
        /// Gets/sets end chainage as a textual value.
        /// </summary>
        public string EndChainageTextual
        {
            get { return m_EndChainageTextual; }
            set
            {
                if (value != EndChainageTextual)
                {
                    m_EndChainageTextual = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// Gets/sets start chainage stationing pair.
        /// </summary>
        public StationingPair StartChainagePair
        {
            get { return m_StartChainagePair; }
            set
            {
                if (value != StartChainagePair)
                {
                    m_StartChainagePair = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// Gets/sets end chainage stationing pair.
        /// </summary>
        public StationingPair EndChainagePair
        {
            get { return m_EndChainagePair; }
            set
            {
                if (value != EndChainagePair)
                {
                    m_EndChainagePair = value;
                    NotifyChange();
                }

            }
        }

        /// <summary>
        /// Gets/sets full extension flag.
        /// </summary>
        public bool FullExtension
        {
            get { return m_FullExtension; }
            set
            {
                if (value != FullExtension)
                {
                    m_FullExtension = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// Gets/sets road task id.
        /// </summary>
        public string RoadTaskId
        {
            get { return m_RoadTaskId; }
            set { m_RoadTaskId = value; }
        }


        /// <summary>
        /// Gets/sets enable controls flag.
        /// </summary>
        public bool EnableControls
        {
            get { return m_EnableControls; }
            set
            {
                if (value != m_EnableControls)
                {
                    m_EnableControls = value;
                    NotifyChange();
                }
            }

        }

        /// <summary>
        /// Gets/sets if km formatting is applied.
        /// </summary>
        public bool IsKm
        {
            get { return m_IsKm; }
            set { m_IsKm = value; }
        }

        /// <summary>
        /// Gets/sets whether this is the new road tool.
        /// </summary>
        public bool IsNewRoadTool
        {
            get { return m_IsNewRoadTool; }
            set { m_IsNewRoadTool = value; }
        }

        /// <summary>
        /// is edit
        /// </summary>
        public bool IsEditMode
        {
            get { return m_IsEditMode; }
            set { m_IsEditMode = value; }
        }

        /// <summary>
        /// format arguments
        /// </summary>
        public string KmFormatArguments
        {
            get { return m_KmFormatArguments; }
            set
            {
                m_KmFormatArguments = value;
            }
        }

        /// <summary>
        /// Gets/sets DoBuild flag.
        /// </summary>
        public bool DoBuild
        {
            get { return m_DoBuild; }
            set
            {
                if (value != m_DoBuild)
                {
                    m_DoBuild = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// Gets/sets IsFromTemplate flag.
        /// </summary>
        public bool IsFromTemplate
        {
            get { return m_IsFromTemplate; }
            set
            {
                m_IsFromTemplate = value;
            }
        }

        
        public bool AcceptBuildErrors
        {
            get { return m_AcceptBuildErrors; }
            set
            {
                if (value != m_AcceptBuildErrors)
                {
                    m_AcceptBuildErrors = value;
                    NotifyChange();
                }
            }
        }
        public QuadriModel CurrentModel { get; set; }

        public Version TaskVersion
        {
            get { return m_TaskVersion; }
            set
            {
                if (value != m_TaskVersion)
                {
                    m_TaskVersion = value;
                    NotifyChange();
                }
            }
        }
        
        /// <summary>
        /// Example: &lt;startup folder&gt;\NP_Acad\Binaries\DesignModelStartup.exe. The path points
        /// at the startup program, not at a file named after RoadExeProcessName.
        /// </summary>
        public String RoadExePath
        {
            get
            {
                var acadExePath = Path.Combine(Application.StartupPath, "NP_Acad\\Binaries\\" + DesignModelStartupProcessName + ".exe");

                return acadExePath;
            }
        }
        public String RoadExeProcessName
        {
            // Process name differs from the executable launched by RoadExePath.
            get { return "Road"; }
        }
        public String DesignModelStartupProcessName
        {
            get { return "DesignModelStartup"; }
        }
        /// <summary>
        /// The design program's full path (RoadExePath): started by a bare file name, Mono does not look
        /// for it in the working directory.
        /// </summary>
        public String DesignModelExeFile
        {
            get
            {
                return RoadExePath;
            }
        }


       
        private static ILog Log
        {
            get
            {
                // GetCurrentMethod().DeclaringType resolves to the class declaring this getter, so
                // the logger is named after it.
                return m_Log ?? (m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType));
            }
        }
        #endregion Public properties

        /// <summary>
        /// Reads the last-modified time of the reference alignment task from the current model.
        /// Returns a default QuadriDateTime when there is no model or the task is not found, and
        /// does not store the result in ReferenceAlignmentLastModified.
        /// </summary>
        public QuadriDateTime GetAlignmentLastModified()
		{
            QuadriDateTime lastModifiedTime = new QuadriDateTime();
            QuadriModel model = CurrentModel;
            Guid alignmentTaskGuid = ReferenceAlignmentTaskGuid;
            if (model == null) return new QuadriDateTime();

            // TaskTree and TaskIndex are used without null checks, so the model must have them.
            QuadriTaskDefinition taskDefinition = model.TaskTree.TaskIndex.FindTaskDefinition(alignmentTaskGuid);
            if (taskDefinition != null)
			{
                lastModifiedTime = new QuadriDateTime(taskDefinition.LastModified);
                Log.Info("LastModified = " + lastModifiedTime.ToString());
			}
            return lastModifiedTime;
		}
    }
}
