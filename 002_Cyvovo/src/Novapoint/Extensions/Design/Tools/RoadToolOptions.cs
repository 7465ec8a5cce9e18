using System.Collections.Generic;
using System.Reflection;
using log4net;
using System;
using System.IO;
using System.Windows.Forms;

using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    /// <summary>
    /// Road build options.
    /// </summary>
    public class RoadToolOptions : RoadToolOptionsBase
    {
        #region Private fields
        /// <summary>
        /// Design standard
        /// </summary>
        private string m_DesignStandard;
        /// <summary>
        /// Road classification
        /// </summary>
        private string m_RoadClassification;
        /// <summary>
        /// Apply superelevation setting
        /// </summary>
        private bool m_ApplySuperelevation;
        /// <summary>
        /// Apply widening setting
        /// </summary>
        private bool m_ApplyWidening;
        /// <summary>
        /// Default road design
        /// </summary>
        private string m_RoadDesignDefault;
        /// <summary>
        /// Default road classification
        /// </summary>
        private string m_RoadClassificationDefault;
        private bool m_RoadDesignStandardsReadFromFile;
        /// <summary>
        /// Log4net instance
        /// </summary>
        private static ILog m_Log;
        #endregion Private fields

        #region Public fields
        /// <summary>
        /// These lists are filled from outside and are not cleared by Reset.
        /// </summary>
        public List<string> PossibleDesignStandards = new List<string>();
        public Dictionary<string, List<string>> PossibleRoadClassifications = new Dictionary<string, List<string>>();
        public List<string> DefaultRoadClassifications = new List<string>();
        #endregion Public fields

        #region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public RoadToolOptions()
        {
            // Reset uses ?. on these, so it tolerates them not being assigned yet.
            PriorityControlOptions = new PriorityControlOptions();
            GenericAttributeOption = new GenericAttributeOptions();
        }
        #endregion Constructor
        #region Public methods

        /// <remarks>Resets options.</remarks>
        public override void Reset()
        {
            base.Reset();
            GenericAttributeOption?.Reset();
            m_DesignStandard = "";
            m_RoadClassification = "";
            m_ApplySuperelevation = false;
            m_ApplyWidening = false;
            PriorityControlOptions?.Reset();
            // Phase holds the enum's description text, not the enum value.
            Phase = EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(QuadriPhaseAttributeEnumType.Permanentin);
        }
        #endregion Public methods

        #region Public properties
        /// <value>The design standard.</value>
        /// <remarks>Defines the design standard.</remarks>
        public string DesignStandard
        {
            get { return m_DesignStandard; }
            set
            {
                // Assigning the current value raises no change notification.
                if (value != m_DesignStandard)
                {
                    // Null and empty both appear as "{empty}" in the log, so the log cannot tell
                    // them apart.
                    var oldValue = !string.IsNullOrEmpty(m_DesignStandard) ? m_DesignStandard : "{empty}";
                    var newValue = !string.IsNullOrEmpty(value) ? value : "{empty}";
                    Log.Debug("RoadToolOptions.Road Standard changed: " + oldValue + " ---> " + newValue);
                    
                    m_DesignStandard = value;
                    NotifyChange();
                }
            }
        }

        /// <value>The road classification.</value>
        /// <remarks>Defines the road classification.</remarks>
        public string RoadClassification
        {
            get { return m_RoadClassification; }
            set
            {
                if (value != m_RoadClassification)
                {
                    var oldValue = !string.IsNullOrEmpty(m_RoadClassification) ? m_RoadClassification : "{empty}";
                    var newValue = !string.IsNullOrEmpty(value) ? value : "{empty}";
                    Log.Debug("RoadToolOptions.Road Classification changed: " + oldValue + " ---> " + newValue);
                    
                    m_RoadClassification = value;
                    NotifyChange();
                }
            }
        }

        /// <value>The apply superelevation setting.</value>
        /// <remarks>Enables / disables superelevation.</remarks>
        public bool ApplySuperelevation
        {
            get { return m_ApplySuperelevation; }
            set
            {
                if (value != m_ApplySuperelevation)
                {
                    m_ApplySuperelevation = value;
                    NotifyChange();
                }
            }
        }

        /// <value>The apply widening setting.</value>
        /// <remarks>Enables / disables widening.</remarks>
        public bool ApplyWidening
        {
            get { return m_ApplyWidening; }
            set
            {
                if (value != m_ApplyWidening)
                {
                    m_ApplyWidening = value;
                    NotifyChange();
                }
            }
        }
        /// <summary>
        /// Default road design standard
        /// </summary>
        public string RoadDesignDefault
        {
            // Defaults are stored without a change notification.
            get { return m_RoadDesignDefault; }
            set { m_RoadDesignDefault = value; }
        }
        /// <summary>
        /// Default road classification
        /// </summary>
        public string RoadClassificationDefault
        {
            get { return m_RoadClassificationDefault; }
            set { m_RoadClassificationDefault = value; }
        }

        /// <summary>
        /// Flag whether the road design standards were read from file
        /// </summary>
        public bool RoadDesignStandardsReadFromFile
        {
            get { return m_RoadDesignStandardsReadFromFile; }
            set
            {
                if (value != m_RoadDesignStandardsReadFromFile)
                {
                    m_RoadDesignStandardsReadFromFile = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// Generic attribute options
        /// </summary>
        public GenericAttributeOptions GenericAttributeOption { get; }
        #endregion Public properties

        /// <summary>
        /// Update all UI objects
        /// </summary>
        public void UpdateUI()
        {
            // Raises a change with no value changed, so listeners refresh.
            NotifyChange();
        }
        /// <summary>
        /// Get the Default Road Design
        /// </summary>
        public void GetRoadDesignDefault(string Configuration)
        {
        }
        public String RoadExePath
        {
            get
            {
                // Built under Application.StartupPath, with DesignModelStartup as the file name.
                var acadExePath = Path.Combine(Application.StartupPath, "NP_Acad\\Binaries\\" + DesignModelStartupProcessName + ".exe");

                return acadExePath;
            }
        }
        public String RoadExeProcessName
        {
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
                return m_Log ?? (m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType));
            }
        }

        /// <summary>
        /// Phase controls
        /// </summary>
        public string Phase { get; set; }

    }
}
