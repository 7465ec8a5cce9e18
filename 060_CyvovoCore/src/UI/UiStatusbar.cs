/*
 * Models the application's status bar as a toolstrip that holds status values and raises a change
 * event for each, so that a separate view can redraw. The values cover text, progress, AutoCAD and
 * server state, coordinates, counts of tasks, features and networks, drawing rules, snapping and
 * access. Most setters store the value and call a private Notify method, which calls a protected
 * virtual On method that raises the matching event and lets subclasses hook in. Some setters skip
 * unchanged values, and ProgressMessage drops updates that arrive within 100 ms of the last
 * accepted one. The OnChanged override turns text changes reported by the base into
 * StatusTextChanged, and the image properties return fixed resources or render SVG resources at 32
 * by 32 on each read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Text.RegularExpressions;
using log4net;
using Cyvovo.Core.Actions;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI.Driver;
using Cyvovo.Core.UI.Resources;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Core.UI.Forms;

namespace Cyvovo.Core.UI
{
	public class UiStatusbar : UiToolstrip
	{
        /// <summary>
        /// Logger named after this class; FeaturesText and NetworksText use it to report bad format
        /// strings.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger((MethodBase.GetCurrentMethod().DeclaringType));

        #region Member Variables



        private string m_SelectedUnitSystem;
        private bool m_AutoCadAutoStart;
        private Image m_StatusImage;
        private bool m_Connected = false;
        private bool m_ServerStarted = false;
        private string m_StatusFeatures;
        private string m_StatusTasks;
        private bool m_ShouldDisplayCoordinates;
        private bool m_Marquee;
        private bool m_ProgressVisible;
        private string m_ProgressMessage;
        private int m_ProgressValue;
        private DrawingRuleItem m_CurrentDrawingRule;
        private Cyvovo.Core.UI.AutoCadMode m_AutoCadStatus;
        private List<DrawingRuleItem> m_DrawingRules;
        private List<SnapType> m_ActiveSnapTypes;
        private bool m_SnapActive;
        /// <summary>
        /// Time of the last accepted ProgressMessage. It starts at DateTime.MinValue, so the first
        /// message always passes the throttle.
        /// </summary>
        private DateTime m_ProgressMessageLatest;
        private IAccessManager m_AccessManager;
        private AccessUIStatusBar m_AccessUIConfig;
        #endregion
        #region Constructors
        /// <summary>
        /// Sets AutoCadStatus after the base is built; no handlers can be attached yet, so this
        /// NotStarted event reaches nobody.
        /// </summary>
        public UiStatusbar(string text, string id)
			: base(text, id)
		{
            InitializeClassData();
            AutoCadStatus = Cyvovo.Core.UI.AutoCadMode.NotStarted;
        }
		/// <summary>
		/// Chains through the one-argument constructor, so a parameterless bar gets empty text and
		/// a fresh GUID as its id.
		/// </summary>
		public UiStatusbar()
			:this(string.Empty)
		{
		}
		public UiStatusbar(string text)
            : this (text, Guid.NewGuid().ToString())
		{
		}


        #endregion
        #region properties
        public bool SnapActive
        {
            get
            {
                return m_SnapActive;
            }
            set
            {
                // Raises ActivateSnapChanged only on an actual change; assigning the current value
                // is silent.
                if(m_SnapActive != value)
                {
                    m_SnapActive = value;
                    NotifyActivateSnapChanged();
                }
                
            }
        }

        public List<SnapType> ActiveSnapTypes
        {
            get
            {
                // Lazily supplies the defaults Vertices and Midpoint; if null is assigned, the
                // next read recreates them.
                if(m_ActiveSnapTypes == null)
                {
                    m_ActiveSnapTypes = new List<SnapType>();
                    m_ActiveSnapTypes.Add(SnapType.Vertices);
                    m_ActiveSnapTypes.Add(SnapType.Midpoint);
                }
                return m_ActiveSnapTypes;
            }
            set
            {
                // Raises ActiveSnapTypesChanged on every assignment, even of the same list;
                // changes made to the list in place raise nothing.
                m_ActiveSnapTypes = value;
                OnActiveSnapTypesChanged();
            }
        }

        public List<DrawingRuleItem> DrawingRules
		{
			get
			{
				return m_DrawingRules;
			}
			set
			{
				// Raises DrawingRulesChanged, whose args carry CurrentDrawingRule and the active
				// window id rather than this list.
				m_DrawingRules = value;
				NotifyDrawingRulesChanged();
			}

		}

		public DrawingRuleItem CurrentDrawingRule
		{
			get
			{
				return m_CurrentDrawingRule;
			}
			set
			{
				m_CurrentDrawingRule = value;
				NotifyCurrentDrawingRuleChanged();
			}
		}

		public Cyvovo.Core.UI.AutoCadMode AutoCadStatus
		{
			get
			{
				return m_AutoCadStatus;
			}
			set
			{
				// Raises AutoCadStatusChanged on every assignment, even if the mode is unchanged.
				m_AutoCadStatus = value;
				NotifyAutoCadStatusChanged();
			}
		}

		/// <summary>
		/// The AutoCAD, separator and navigation images are fixed bitmap resources, unlike the
		/// SVG-rendered images.
		/// </summary>
		public Image AutoCadImage
		{
			get
			{
				return DefaultResources.AutoCad_2012_16;
			}
		}

		public Image AutoCadImageBw
		{
			get
			{
				return DefaultResources.AutoCad_2012bw_16;
			}
		}

		public Image AutoCadImageYellow
		{
			get
			{
				return DefaultResources.AutoCad_2012yellow_16;
			}
		}

		public Image DrawingRulesImage
		{
			get
			{
				// Each read renders the SVG resource again at 32 by 32; the large variant below
				// uses the same resource and size.
				var baseSvgImageHelper = BaseSvgImageHelper.Create();
				return baseSvgImageHelper.ConvertSvgToBitmap_FromResource("StatusBarPresentationRule_svg", DefaultResources.StatusBarPresentationRule_svg, 32, 32);
			}
		}

		public Image DrawingRulesLargeImage
		{
			get
			{
				var baseSvgImageHelper = BaseSvgImageHelper.Create();
				return  baseSvgImageHelper.ConvertSvgToBitmap_FromResource("StatusBarPresentationRule_svg", DefaultResources.StatusBarPresentationRule_svg, 32, 32);
			}
		}

	    public string StatusText
		{
			get
			{
			    // Alias for Text, so values set here also lose their line breaks.
			    return Text;
			}
			set
			{
				Text = value;
			}
		}

        private string m_ModusText = "";
        public string ModusText
        {
            get
            {
                return m_ModusText;
            }
            set
            {
                // Skips the event when the text is unchanged.
                if (value != m_ModusText)
                {
                    m_ModusText = value;
                    NotifyModusTextChanged();
                }
            }
        }


        public string ProgressMessage
        {
            get
            {
                return m_ProgressMessage;
            }
            set
            {
                // A value set less than 100 ms after the last accepted one is discarded, not
                // queued, and the getter keeps the older message. For example, of values set at 0,
                // 50 and 120 ms, only the first and third are stored and announced.
                if ((DateTime.Now - m_ProgressMessageLatest).TotalMilliseconds < 100)
                    return;

                m_ProgressMessageLatest = DateTime.Now;
                m_ProgressMessage = value;
                NotifyProgressMessageChanged();
            }
        }

        /// <summary>
        /// Plain stored values with no change event; a view has to read them when it handles
        /// another event.
        /// </summary>
        public int ProgressMinValue
        {
            get;
            set;
        }
        public int ProgressMaxValue
        {
            get;
            set;
        }

        public int ProgressValue
        {
            get
            {
                return m_ProgressValue;
            }
            set
            {
                m_ProgressValue = value;
                NotifyProgressValueChanged();
            }
        }

        public int ProgressStep
        {
            get;
            set;
        }

        public bool Marquee
        {
            get
            {
                return m_Marquee;
            }
            set
            {
                // Only stores the flag; no event is raised for Marquee.
                m_Marquee = value;
            }
        }

        public bool ProgressSystemVisible
        {
            get
            {
                return m_ProgressVisible;
            }
            set
            {
                m_ProgressVisible = value;
                NotifyProgressSystemVisibleChanged();
            }
        }

        public Image StatusImage
        {
            get
            {
                return m_StatusImage;
            }
            set
            {
                m_StatusImage = value;
                NotifyStatusImageChanged();
            }
        }

        private string m_ScaleText = string.Empty;
        public string ScaleText
        {
            get
            {
                return m_ScaleText;
            }
            set
            {
                m_ScaleText = value;
                NotifyStatusScaleTextChanged();
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }

            set
            {
                // Removes each CRLF, CR and LF without inserting a space, so Line1, a line break,
                // then Line2 becomes Line1Line2. Regex.Replace throws on null, so null cannot be
                // assigned.
                string formattedText = Regex.Replace(value, @"\r\n?|\n", "");
                base.Text = formattedText;
            }
        }

        public override Image Image
        {
            get
            {
                // Backed by the same field as StatusImage, so setting either one raises
                // StatusImageChanged and both read the same image.
                return m_StatusImage;
            }

            set
            {
                m_StatusImage = value;
                NotifyStatusImageChanged();
            }
        }



		/// <summary>
		/// -1 means no count; the label is then empty.
		/// </summary>
		private int m_StatusTasksNumber = (-1);
		public int StatusTasksNumber
		{
			get
			{
				return m_StatusTasksNumber;
			}
			set
			{
			    // Any value but -1 builds the label, e.g. 5 gives "Tasks: 5"; 0 still shows
			    // "Tasks: 0".
			    if (value != (-1))
				{
					m_StatusTasks = "Tasks: " + value;
					m_StatusTasksNumber = value;
				}
				else
				{
					m_StatusTasks = "";
				    m_StatusTasksNumber = value;
				}
				NotifyStatusTasksChanged();
			}
		}

		public string StatusTasksLabel
		{
			get
			{
				return m_StatusTasks;
			}
		}

		private int m_StatusFeaturesNumber = (-1);
		public int StatusFeaturesNumber
		{
			get
			{
				return m_StatusFeaturesNumber;
			}
			set
			{
				// Same rule as the task count: 12 gives "Features: 12", and -1 clears the label.
				if (value != (-1))
				{
					m_StatusFeatures = "Features: " + value;
					m_StatusFeaturesNumber = value;
				}
				else
				{
					m_StatusFeatures = "";
					m_StatusFeaturesNumber = value;
				}
				NotifyStatusFeaturesChanged();
			}
		}

		public string StatusFeaturesLabel
		{
			get
			{
				return m_StatusFeatures;
			}
		}

		/// <summary>
		/// Stores the raw values and formats each with three decimals in the current culture, so
		/// 1234.5 becomes 1234.500. It then raises one StatusCoordinatesChanged for all three
		/// values.
		/// </summary>
		public void SetCoordinates(double east, double north, double elevation)
		{
			EastValue = east;
			NorthValue = north;
			ElevationValue = elevation;
			EastValueWithUnitText = String.Format("{0:f3}", east);
			NorthValueWithUnitText = String.Format("{0:f3}", north);
			ElevationValueWithUnitText = String.Format("{0:f3}", elevation);
			NotifyStatusCoordinatesChanged();
		}

		protected double NorthValue { get; set; }
		protected double EastValue { get; set; }
		protected double ElevationValue { get; set; }

		protected string NorthValueWithUnitText { get; set; } = String.Empty;
		protected string EastValueWithUnitText { get; set; } = String.Empty;
		protected string ElevationValueWithUnitText { get; set; } = String.Empty;

		/// <summary>
		/// Replaces only the display texts and keeps the numeric values from the last
		/// SetCoordinates, so callers can supply their own unit formatting.
		/// </summary>
		public void SetCoordinateTexts(string eastWithUnit, string northWithUnit, string elevationWithUnit)
		{
			EastValueWithUnitText = eastWithUnit;
			NorthValueWithUnitText = northWithUnit;
			ElevationValueWithUnitText = elevationWithUnit;
			NotifyStatusCoordinatesChanged();
		}

		public string SelectedUnitSystem
		{
			get
			{
				return m_SelectedUnitSystem;
			}
			set
			{
				m_SelectedUnitSystem = value;
				NotifyStatusUnitSystemChanged();
			}
		}


        public string HeightText
        {
            get
            {
                return ElevationValueWithUnitText;
            }
        }

		public string CoordinatesText
		{
			get
			{
				// Joins east and north with three spaces, e.g. "100.000   200.000".
				return EastValueWithUnitText + "   " + NorthValueWithUnitText;
			}
		}

		public bool ShouldDisplayCoordinates
		{
			get
			{
				return m_ShouldDisplayCoordinates;
			}
			set
			{
				// Raises the coordinates event too, so a view can show or hide them in the same
				// handler.
				m_ShouldDisplayCoordinates = value;
				NotifyStatusCoordinatesChanged();
			}
		}

		public bool StatusConnected
		{
			get
			{
				return m_Connected;
			}
			set
			{
				// Raises on every assignment, including the current value; ServerStarted behaves
				// the same.
				m_Connected = value;
				NotifyStatusConnectedChanged();
			}

		}

		public bool ServerStarted
		{
			get
			{
				return m_ServerStarted;
			}
			set
			{
				m_ServerStarted = value;
				NotifyStatusServerChanged();
			}

		}

		public IAccessManager AccessManager
		{
			get
			{
				return m_AccessManager;
			}
			set
			{
				// Detaches from the old manager before attaching to the new one, so reassigning
				// the same manager leaves exactly one subscription; either manager may be null.
				// AccessManagerChanged is raised every time.
				RemoveAccessManagerHandlers(m_AccessManager);
				m_AccessManager = value;
				AddAccessManagerHandlers(m_AccessManager);
				NotifyAccessManagerChanged();
			}
		}
		public AccessUIStatusBar AccessUIConfig
		{
			get
			{
				return m_AccessUIConfig;
			}
			set
			{
				// Uses reference comparison, so assigning the same object is silent.
				if (value != m_AccessUIConfig)
				{
					m_AccessUIConfig = value;
					NotifyAccessUIConfigChanged();
				}
			}
		}


		public Image SeparatorImage
		{
			get
			{
				return DefaultResources.SeparatorImage;
			}
		}

        public Image TasksImage
        {
            get
            {
                var baseSvgImageHandler = BaseSvgImageHelper.Create();
                return baseSvgImageHandler.ConvertSvgToBitmap_FromResource("ExplorerTaskProcess_svg", DefaultResources.ExplorerTaskProcess_svg, 32, 32);
            }
        }

        public Image FeaturesImage
        {
            get
            {
                var baseSvgImageHandler = BaseSvgImageHelper.Create();
                return baseSvgImageHandler.ConvertSvgToBitmap_FromResource("ExplorerFeatureInstance_svg", DefaultResources.ExplorerFeatureInstance_svg, 32, 32);
            }
        }

		public Image CoordinatesImage
		{
			get
			{
                var baseSvgImageHandler = BaseSvgImageHelper.Create();
                return baseSvgImageHandler.ConvertSvgToBitmap_FromResource("StatusBarCoordinates_svg", DefaultResources.StatusBarCoordinates_svg, 32, 32);
            }
		}

		public Image ScaleImage
		{
			get
			{
                var baseSvgImageHandler = BaseSvgImageHelper.Create();
                return baseSvgImageHandler.ConvertSvgToBitmap_FromResource("StatusBarScale_svg", DefaultResources.StatusBarScale_svg, 32, 32);
            }
		}

		public Image PanImage
		{
			get
			{
				return DefaultResources.PanImage;
			}
		}

		public Image FlyImage
		{
			get
			{
				return DefaultResources.FlyImage;
			}
		}

		public Image OrbitImage
		{
			get
			{
				return DefaultResources.OrbitImage;
			}
		}

		public Image HelicopterImage
		{
			get
			{
				return DefaultResources.Helicopterimage;
			}
		}

		public Image ClippingWidgetImage
		{
			get
			{
				return DefaultResources.ClippingWidgetImage;
			}
		}

        #region display texts which are set during runtime
        /// <summary>
        /// Display strings set at runtime; they are stored without raising events.
        /// </summary>
        public string EnvironmentText { get; set; }

	    public string StandAloneModeText { get; set; }

	    public string ConnectedAutoCadText { get; set; }

		public string DrawingRuleToolTip { get; set; }

		public string DrawingRuleToolTipDesc { get; set; }

	    public string NotConnectedAutoCadText { get; set; }

	    public string ServerModeText { get; set; }

	    public string FeaturesText
	    {
	        get
	        {
                var retFeaturesText = string.Empty;

	            try
	            {
	                // FeaturesStringFormat takes {0} for StatusFeaturesNumber, so "{0} features"
	                // with 12 gives "12 features"; a count of -1 is formatted as is.
	                retFeaturesText = String.Format(FeaturesStringFormat, StatusFeaturesNumber);

	            }
	            catch (Exception e)
	            {
                    // A malformed or null format is logged and yields an empty string instead of
                    // an exception reaching the view.
                    m_Log.Warn("Probably a format exception. Check translation! " + FeaturesStringFormat, e);
	            }

	            return retFeaturesText;
	        }
	    }


	    /// <summary>
	    /// Separate from StatusFeaturesLabel, which uses the fixed "Features: " prefix.
	    /// </summary>
	    public string FeaturesStringFormat { get; set; }

        public Bitmap SnapImage { get; set; }

        #endregion

        public bool AutoCadAutoStart
		{
			get
			{
				return m_AutoCadAutoStart;
			}
			set
			{
				// Raises AutoCadAutoStartChanged on every assignment.
				m_AutoCadAutoStart = value;
				NotifyAutoCadAutoStartChanged();
			}
		}


	    private int m_StatusNetworksNumber = -1;
        public int StatusNetworksNumber
	    {
	        get
	        {
	            return m_StatusNetworksNumber;
	        }
	        set
	        {
	            // Unlike the task and feature counts, -1 gets no special handling here, and every
	            // assignment raises StatusNetworksChanged.
	            m_StatusNetworksNumber = value;
	            NotifyStatusNetworksNumberChanged();
	        }
	    }

        public Image NetworksImage
        {
            get
            {
                var baseSvgImageHandler = BaseSvgImageHelper.Create();
                return baseSvgImageHandler.ConvertSvgToBitmap_FromResource("ExplorerNetworkElement_svg", DefaultResources.ExplorerNetworkElement_svg, 32, 32);
            }
        }
        public string NetworksText
	    {
	        get
	        {
                var retNetworksText = string.Empty;

	            try
	            {
	                // Same formatting and empty-string fallback as FeaturesText, using
	                // NetworksStringFormat.
	                retNetworksText = String.Format(NetworksStringFormat, StatusNetworksNumber);

	            }
	            catch (Exception e)
	            {
                    m_Log.Warn("Probably a format exception. Check translation! " + NetworksStringFormat, e);
	            }

	            return retNetworksText;
	        }

	    }


	    public string NetworksStringFormat { get; set; }

        private void NotifyStatusNetworksNumberChanged()
	    {
	        OnNotifyStatusNetworksNumberChanged();
	    }

	    private void OnNotifyStatusNetworksNumberChanged()
	    {
            var handler = StatusNetworksChanged;
            handler?.Invoke(this, EventArgs.Empty);
        }


	    #endregion

	    #region Public Events

	    public event EventHandler ActivateSnapChanged;
        public event EventHandler ActiveSnapTypesChanged;
	    public event EventHandler<DrawingRuleChangedEventArgs> DrawingRulesChanged;
	    public event EventHandler CurrentDrawingRuleChanged;
	    public event EventHandler AutoCadStatusChanged;
	    public event EventHandler AutoCadAutoStartChanged;
	    public event EventHandler NovapointAutoCloseChanged;
	    public event EventHandler StatusTextChanged;
		public event EventHandler StatusScaleTextChanged;
		/// <summary>
		/// Raised only through OnScaleFactorChanged, with a handler type declared by
		/// UiStatusbarDriver.
		/// </summary>
		public event UiStatusbarDriver.ScaleFactorChangedHandler ScaleValueChanged;
		public event EventHandler ModusTextChanged;
	    public event EventHandler StatusImageChanged;
	    public event EventHandler StatusTasksChanged;
	    public event EventHandler StatusFeaturesChanged;
        public event EventHandler StatusNetworksChanged;
        public event EventHandler StatusCoordinatesChanged;
	    public event EventHandler StatusUnitSystemChanged;
	    public event EventHandler StatusConnectedChanged;
	    public event EventHandler StatusServerChanged;
	    public event EventHandler ProgressMessageChanged;
	    public event EventHandler ProgressValueChanged;
	    public event EventHandler ProgressSystemVisibleChanged;
	    public event EventHandler AccessManagerChanged;
	    public event EventHandler<AccessEventArgs> AccessStatusChanged;
	    public event EventHandler AccessUIConfigChanged;

		/// <summary>
		/// Public, so other code can report a new scale factor; the value is wrapped in
		/// ScaleFactorEventArgs.
		/// </summary>
		public void OnScaleFactorChanged(double scale)
		{
			if (ScaleValueChanged != null)
			{
				ScaleValueChanged(this, new ScaleFactorEventArgs(scale));
			}
		}

        #endregion

		#region Protected/Private Methods

		private void NotifyActivateSnapChanged()
        {
            OnActivateSnapChanged();
        }

        private void NotifyActiveSnapTypesChanged()
        {
            OnActiveSnapTypesChanged();
        }

		private void NotifyDrawingRulesChanged()
		{
			OnDrawingRulesChanged();
		}

		private void NotifyCurrentDrawingRuleChanged()
		{
			OnCurrentDrawingRuleChanged();
		}

		private void NotifyAutoCadStatusChanged()
		{
			OnAutoCadConnectionChanged();
		}

		private void NotifyAutoCadAutoStartChanged()
		{
			OnAutoCadAutoStartChanged();
		}

		private void NotifyNovapointAutoCloseChanged()
		{
			OnNovapointAutoOnNovapointCloseChanged();
		}

		private void NotifyStatusTextChanged()
		{
			OnStatusTextChanged();
		}

		private void NotifyStatusScaleTextChanged()
		{
			OnStatusScaleTextChanged();
		}

		private void NotifyModusTextChanged()
		{
			OnModusTextChanged();
		}

		private void NotifyStatusImageChanged()
		{
			OnStatusImageChanged();
		}

		private void NotifyStatusTasksChanged()
		{
			OnStatusTasksChanged();
		}

		private void NotifyStatusFeaturesChanged()
		{
			OnStatusFeaturesChanged();
		}

		private void NotifyStatusCoordinatesChanged()
		{
			OnStatusCoordinatesChanged();
		}

		private void NotifyStatusUnitSystemChanged()
		{
			OnStatusUnitSystemChanged();
		}

		private void NotifyStatusConnectedChanged()
		{
			OnStatusConnectedChanged();
		}

		private void NotifyStatusServerChanged()
		{
			OnStatusServerChanged();
		}

        private void NotifyProgressMessageChanged()
        {
            OnProgressMessageChanged();
        }

        private void NotifyProgressValueChanged()
        {
            OnProgressValueChanged();
        }

        private void NotifyProgressSystemVisibleChanged()
        {
            OnProgressSystemVisibleChanged();
        }

        private void NotifyAccessManagerChanged()
		{
			OnAccessManagerChanged();
		}

		private void NotifyAccessUIConfigChanged()
		{
			OnAccessUIConfigChanged();

		}

		private void AddAccessManagerHandlers(IAccessManager manager)
		{
			if (manager == null) return;

			// Routes the manager's AccessChanged to OnAccessStatusChangedHandler, which re-raises
			// it as AccessStatusChanged with this statusbar as sender and the original args.
			manager.AccessChanged += OnAccessStatusChangedHandler;
		}

		private void RemoveAccessManagerHandlers(IAccessManager manager)
		{
			if (manager == null) return;

			manager.AccessChanged -= OnAccessStatusChangedHandler;
		}

		private void OnAccessStatusChangedHandler(object sender, AccessEventArgs accessEventArgs)
		{
			if (AccessStatusChanged != null)
			{
				AccessStatusChanged(this, accessEventArgs);
			}
		}

        protected virtual void OnActiveSnapTypesChanged()
        {
            if (ActiveSnapTypesChanged != null)
            {
                ActiveSnapTypesChanged(this, new EventArgs());
            }
        }

        protected virtual void OnActivateSnapChanged()
        {
            if (ActivateSnapChanged != null)
            {
                ActivateSnapChanged(this, new EventArgs());
            }
        }

        protected virtual void OnDrawingRulesChanged()
		{
			if (DrawingRulesChanged != null)
			{
				// The args are built only when someone listens, so with no handlers the window
				// manager is not queried.
				string windowId = null;
                // Reads the active window from the application instance; when no window is active,
                // the window id stays null.
                var window = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow();
                if (window != null)
                    windowId = window.ID;
                DrawingRuleChangedEventArgs e = new DrawingRuleChangedEventArgs(CurrentDrawingRule, windowId);
				DrawingRulesChanged(this, e);
			}
		}

		protected virtual void OnCurrentDrawingRuleChanged()
		{
			if (CurrentDrawingRuleChanged != null)
			{
				CurrentDrawingRuleChanged(this, new EventArgs());
			}
		}

		protected virtual void OnAutoCadConnectionChanged()
		{
			if (AutoCadStatusChanged != null)
			{
				AutoCadStatusChanged(this, new EventArgs());
			}
		}

		protected virtual void OnAutoCadAutoStartChanged()
		{
			if (AutoCadAutoStartChanged != null)
			{
				AutoCadAutoStartChanged(this, new EventArgs());
			}
		}

		protected virtual void OnNovapointAutoOnNovapointCloseChanged()
		{
			if (NovapointAutoCloseChanged != null)
			{
				NovapointAutoCloseChanged(this, new EventArgs());
			}
		}

		protected virtual void OnStatusTextChanged()
		{
			if (StatusTextChanged != null)
			{
				StatusTextChanged(this, new EventArgs());
			}
		}

		protected virtual void OnStatusScaleTextChanged()
		{
			EventHandler handler = StatusScaleTextChanged;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		protected virtual void OnModusTextChanged()
		{
			if (ModusTextChanged != null)
			{
				ModusTextChanged(this, new EventArgs());
			}
		}

		protected override void OnChanged(ActionChangedEventArgs e)
		{
			// Base handling runs first. A change carrying the Text flag, alone or with others, is
			// then reported as StatusTextChanged, so this is where StatusText and Text changes
			// notify.
			base.OnChanged (e);
			if ((e.ChangeType & ActionChangeType.Text) == ActionChangeType.Text)
			{
				NotifyStatusTextChanged();
			}
		}

        protected virtual void OnProgressMessageChanged()
        {
            if (ProgressMessageChanged != null)
            {
                ProgressMessageChanged(this, new EventArgs());
            }
        }

        protected virtual void OnProgressValueChanged()
        {
            if (ProgressValueChanged != null)
            {
                ProgressValueChanged(this, new EventArgs());
            }
        }

        protected virtual void OnProgressSystemVisibleChanged()
        {
            if (ProgressSystemVisibleChanged != null)
            {
                ProgressSystemVisibleChanged(this, new EventArgs());
            }
        }

        protected virtual void OnStatusImageChanged()
		{
			if (StatusImageChanged != null)
			{
				StatusImageChanged(this, new EventArgs());
			}
		}

		protected virtual void OnStatusTasksChanged()
		{
			if (StatusTasksChanged != null)
			{
				StatusTasksChanged(this, new EventArgs());
			}
		}

		protected virtual void OnStatusCoordinatesChanged()
		{
			if (StatusCoordinatesChanged != null)
			{
				StatusCoordinatesChanged(this, new EventArgs());
			}
		}

		protected virtual void OnStatusUnitSystemChanged()
		{
			if (StatusUnitSystemChanged != null)
			{
				StatusUnitSystemChanged(this, new EventArgs());
			}
		}

		protected virtual void OnStatusFeaturesChanged()
		{
			if (StatusFeaturesChanged != null)
			{
				StatusFeaturesChanged(this, new EventArgs());
			}
		}

		protected virtual void OnStatusConnectedChanged()
		{
			if (StatusConnectedChanged != null)
			{
				StatusConnectedChanged(this, new EventArgs());
			}
		}

		protected virtual void OnStatusServerChanged()
		{
			if (StatusServerChanged != null)
			{
				StatusServerChanged(this, new EventArgs());
			}
		}

		protected virtual void OnAccessManagerChanged()
		{
			if (AccessManagerChanged != null)
			{
				AccessManagerChanged(this, new EventArgs());
			}
		}
		protected virtual void OnAccessUIConfigChanged()
		{
			if (AccessUIConfigChanged != null)
			{
				AccessUIConfigChanged(this, new EventArgs());
			}
		}
		#endregion

		#region Data Updates

		
		private void InitializeClassData()
		{

        }

		#endregion


		/// <summary>
		/// This enum is nested, so its full name is UiStatusbar.AutoCadMode; AutoCadStatus and the
		/// constructor name Cyvovo.Core.UI.AutoCadMode, which is a different type.
		/// </summary>
		public enum AutoCadMode
		{
			HasCrashed,
			NotStarted,
			InStartMode,
			Started,
		}
	}
}
