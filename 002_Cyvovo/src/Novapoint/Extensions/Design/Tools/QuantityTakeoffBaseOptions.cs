/*
 * Holds the settings for a quantity takeoff run: the volume definition file, chainage range,
 * segmentation method and step, volume output flags, the feature type ids for the count, length
 * and area reports, and a per-model cache of feature type ids the model's project offers. Most
 * setters raise NotifyChange only when the value really changes. Reset must run before the object
 * is used, because it creates the collections that CurrentModel and the report lists rely on.
 * GetStartAndEndChainage reads the alignment of the current model and derives the usable chainage
 * range from its horizontal and vertical design curve segments.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;
using System;

using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Extensions.Design.Misc;
using Cyvovo.Novapoint.Extensions.Design.Tools.UI;



namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
	/// <summary>
	/// Quantity takeoff option class.
	/// </summary>
	public class QuantityTakeoffBaseOptions : AttachedProjectFileToolOptions, IFeatureTypeToolOptions
	{
		/// <summary>
		/// Logging instance.
		/// </summary>
		private static ILog m_Log;
		/// <summary>
		/// Configuration folders captured when the object is built: the current, default and user
		/// folders come from NovapointConfiguration and the last from the system temp path. Reset
		/// does not change them.
		/// </summary>
		public String VDF_CurrentConfigPath = NovapointConfiguration.CurrentConfigFolder;
		public String VDF_DefaultPath = NovapointConfiguration.DefaultConfigFolder;
		public String VDF_UserDefinedPath = NovapointConfiguration.GetUserVdfFolder();
		public String VDF_TempPath = System.IO.Path.GetTempPath();
		#region private fields

		/// <summary>
		/// Contains choosen volume definition file name, including its path.
		/// </summary>
		private string m_DefinitionFile;

		/// <summary>
		/// List for visibility and order for Definition file combo
		/// </summary>
		private List<DefinitionFileElement> m_DefinitionFileList;

		/// <summary>
		/// Start chainage.
		/// </summary>
		private double m_StartChainage;

		/// <summary>
		/// End cahinage.
		/// </summary>
		private double m_EndChainage;

        /// <summary>
        /// Full length flag for QTO.
        /// </summary>
        private bool m_FullLength;

		/// <summary>
		/// Flag indicating whether volume feature should be generated.
		/// </summary>
		private bool m_DoCreateVolumeFeature;

		/// <summary>
		/// Flag indicating whether volume geometry type should be attached to the volume feature.
		/// </summary>
		private bool m_DoCreateVolumeGeometry;

		/// <summary>
		/// Flag indicating whether segmentation should be used in the calculation.
		/// </summary>
		private bool m_SegmentationDoUse;

		/// <summary>
		/// Task definition id of the alignment. GetStartAndEndChainage adds it to its selection
		/// query so that only that task's features are read.
		/// </summary>
		private int m_AlignmentTaskId;

		/// <summary>
		/// Segmentation steps for dividing the design curve
		/// </summary>
		private double m_SegmentationStep;

		/// <summary>
		/// List of segments that user added through the UI
		/// </summary>
		private List<SegmentInfo> m_UserDefinedSegments;

		/// <summary>
		/// Chosen segmentation method. The constructor and Reset both set it to
		/// UseSegmentationStep.
		/// </summary>
		private SegmentationType m_MethodSegmentationType;
		/// <summary>
		/// Feature type ids chosen for the count, length and area parts of the report. Reset
		/// replaces each with a new empty list, so they are null until Reset runs.
		/// </summary>
		private List<int> m_ReportCountFeatureTypeIds;
		private List<int> m_ReportLengthFeatureTypeIds;
		private List<int> m_ReportAreaFeatureTypeIds;

		/// <summary>
		/// current model
		/// </summary>
		private QuadriModel m_CurrentModel;

		/// <summary>
		/// Dictionary with model id as key and list of possible features
		/// that can be calculated for that model.
		/// </summary>
		private Dictionary<Guid, List<int>> m_PossibleFeatureTypeIds;
		/// <summary>
		/// List of recently used features in the calculation.
		/// </summary>
		private List<int> m_RecentlyUsedFeatureTypeIds;

		/// <summary>
		/// Only ever set, to false, in ResetFeatureTypeOptions. The ReadOnly property exposes it
		/// with no setter.
		/// </summary>
		private bool m_ReadOnly;
		#endregion private fields

		#region Contructors

		/// <summary>
		/// Default contructor.
		/// </summary>
		public QuantityTakeoffBaseOptions()
		{
			// Only the segmentation method is set here. The collections, including the per-model
			// dictionary that the CurrentModel setter uses, stay null until Reset is called.
			m_MethodSegmentationType = SegmentationType.UseSegmentationStep;
		}

		#endregion Contructors

		#region Public properties

        /// <value>Volume definition file.</value>
        public string DefinitionFile
        {
            get
            {
                return m_DefinitionFile;
                
            }
            set
            {
                // Stored without NotifyChange, so listeners are not told about a new definition
                // file.
                if (value != m_DefinitionFile)
            {
                    m_DefinitionFile = value;
                }
            }
        }
        
        /// <value>Volume definition file combo elements source.</value>
        public List<DefinitionFileElement> DefinitionFileList
        {
            get
            {
                return m_DefinitionFileList;
                
            }
            set
            {
                // Replaced and notified on every assignment, even when the same list is passed
                // again.
                m_DefinitionFileList = value;
                NotifyChange();
            }
        }

        /// <value>Quantity takeoff start chainage.</value>
        public double StartChainage
        {
            get
            {
                return m_StartChainage;
                
            }
            set
            {
                // Notification fires only when the value differs, so assigning the current
                // chainage again does nothing.
                if (value != StartChainage)
            {
                    m_StartChainage = value;
                    NotifyChange();
                }
            }
        }

        /// <value>Quantity takeoff end chainage.</value>
        public double EndChainage
        {
            get
            {
                return m_EndChainage;
                
            }
            set
            {
                if (value != EndChainage)
            {
                    m_EndChainage = value;
                    NotifyChange();
                }
            }
        }

        /// <value>User defined segments.</value>
        public List<SegmentInfo> UserDefinedSegments
        {
            get
            {
                return m_UserDefinedSegments;

            }
            set
            {
                // Compared by reference, so changes made inside the same list instance are not
                // detected. Unlike most setters here, this one never calls NotifyChange.
                if (value != m_UserDefinedSegments)
                {
                    m_UserDefinedSegments = value;

                }
            }

        }

        public SegmentationType MethodSegmentationType
        {
            get
            {
                return m_MethodSegmentationType;

            }
            set
            {
                if (value != m_MethodSegmentationType)
                {

                    m_MethodSegmentationType = value;

                    // Any method other than UserDefinedSegments switches SegmentationDoUse on,
                    // which notifies by itself if it was off. Choosing UserDefinedSegments leaves
                    // that flag unchanged. The method change then notifies once more.
                    if (m_MethodSegmentationType != SegmentationType.UserDefinedSegments)
                        SegmentationDoUse = true;

                    NotifyChange();
                }
            }
        }


        /// <value>Use full length.</value>
        public bool FullLength
        {
            get
            {
                return m_FullLength;
                
            }
            set
            {
                if (value != FullLength)
            {
                    m_FullLength = value;
                    NotifyChange();
                }
            }
        }
        
        /// <value>Create volume feature.</value>
        public bool DoCreateVolumeFeature
        {
            get
            {
                return m_DoCreateVolumeFeature;
                
            }
            set
            {
                if (value != DoCreateVolumeFeature)
            {
                    m_DoCreateVolumeFeature = value;
                    NotifyChange();
                }
            }
        }

        /// <value>Create volume geometry.</value>
        public bool DoCreateVolumeGeometry
        {
            get
            {
                return m_DoCreateVolumeGeometry;
                
            }
            set
            {
                if (value != DoCreateVolumeGeometry)
            {
                    m_DoCreateVolumeGeometry = value;
                    NotifyChange();
                }
            }
        }

        /// <value>Use segmentation in the calculation.</value>
        public bool SegmentationDoUse
        {
            get
            {
                return m_SegmentationDoUse;
            }
            set
            {
                if (value != m_SegmentationDoUse)
                {
                    m_SegmentationDoUse = value;
                    NotifyChange();
                }
            }
        }

        /// <value>Alignment id.</value>
        public int AlignmentTaskId
        {
            get
            {
                return m_AlignmentTaskId;
            }
            set
            {
                if (value != m_AlignmentTaskId)
                {
                    m_AlignmentTaskId = value;
                    NotifyChange();
                }
            }
        }

        /// <value>Segmentation steps for dividing the design curve.</value>
        public double SegmentationStep
        {
            get
            {
                return m_SegmentationStep;
            }
            set
            {
                if (value != m_SegmentationStep)
                {
                    m_SegmentationStep = value;
                    NotifyChange();
                }
            }
        }
		#region IFeatureTypeToolOptions Members

		/// <inheritdoc />
        /// <value>Current model.</value>
        public QuadriModel CurrentModel
	  	{
	  		get
	  		{
	  			return m_CurrentModel;
	  			
	  		}
	  		set
	  		{
	  			if (m_CurrentModel != value)
		  		{
		  			// The model is swapped without NotifyChange. Setting null clears it and adds
		  			// nothing to the cache.
		  			m_CurrentModel = value;
			        if (m_CurrentModel != null)
			        {
			          Guid key = m_CurrentModel.ModelId;
			          // Caches the project's feature type keys under the model id the first time a
			          // model is assigned, and a model seen before keeps its first list. A project
			          // with no feature types adds no entry, so PossibleFeatureTypeIds returns an
			          // empty list for it. The dictionary exists only after Reset.
			          if (!m_PossibleFeatureTypeIds.ContainsKey(key))
			          {
			            IEnumerable<int> enumeration = m_CurrentModel.Project.FeatureTypes.Keys.AsEnumerable();
			            if (enumeration.Count() != 0)
			            {
			              m_PossibleFeatureTypeIds.Add(key, enumeration.ToList());
			            }
			          }
			        }
			    }
	  		}
    	}
    #endregion IFeatureTypeToolOptions Members
        

    	/// <summary>
    	/// Reception list of FT-s for count
    	/// </summary>
    	public List<int> ReportCountFeatureTypeIds
    	{
			get
			{
				return m_ReportCountFeatureTypeIds;
				
			}
			set
			{
                // Compared by reference, so editing the current list in place does not notify. The
                // length and area setters below behave the same way.
                if (value != m_ReportCountFeatureTypeIds)
                {
                    m_ReportCountFeatureTypeIds = value;
                    NotifyChange();
                }
            }
    	}

        /// <value>Recception list of FT-s for length.</value>
        public List<int> ReportLengthFeatureTypeIds
    	{
			get
			{
				return m_ReportLengthFeatureTypeIds;
				
			}
			set
			{
                if (value != m_ReportLengthFeatureTypeIds)
                {
                    m_ReportLengthFeatureTypeIds = value;
                    NotifyChange();
                }
            }
    	}

        /// <value>Reception list of FT-s for area.</value>
        public List<int> ReportAreaFeatureTypeIds
    	{
			get
			{
				return m_ReportAreaFeatureTypeIds;
				
			}
			set
			{
                if (value != m_ReportAreaFeatureTypeIds)
                {
                    m_ReportAreaFeatureTypeIds = value;
                    NotifyChange();
                }
            }
    	}

		#region IFeatureTypeToolOptions Members

		/// <inheritdoc />
        /// <remarks>Returns ICollection type of all possible FTs.</remarks>
        /// <value>Possible feature type ids.</value>
        public ICollection<int> PossibleFeatureTypeIds
	  	{
	    	get {
	            // Needs a non-null CurrentModel. Returns the cached list itself, or a new empty
	            // list when the model has no entry.
	            if (!m_PossibleFeatureTypeIds.ContainsKey(CurrentModel.ModelId))
	                return new List<int>();
	            
	            return m_PossibleFeatureTypeIds[CurrentModel.ModelId];
	
	            
	        }
		}

		/// <inheritdoc />
        /// <remarks>Returns ICollection type of all recently used FTs.</remarks>
        /// <value>Recently used feature type ids.</value>
        public ICollection<int> RecentlyUsedFeatureTypeIds
	  	{
	    	get
	    	{
	    		return m_RecentlyUsedFeatureTypeIds;
	    	}
		}

		/// <inheritdoc />
        /// <value>Selected feature type.</value>
        public int SelectedFeatureType { get; set; }

		/// <inheritdoc />
        /// <remarks>Returns empty text. Implements IFeatureTypeToolOptions.</remarks>
        /// <value>Empty text.</value>
        public string EmptyText
	  	{
	    	get {
	            return string.Empty;
	        }
		}
		#endregion IFeatureTypeToolOptions Members
		
		/// <inheritdoc />
        /// <value>Read only.</value>
        public bool ReadOnly
	  	{
	    	get
	    	{
	    		return m_ReadOnly;
	    	}
		}

		#endregion Public properties

	    private void ResetFeatureTypeOptions()
		{
			// Discards the per-model cache. Reset leaves m_CurrentModel as it is, so assigning
			// that same model again does not refill the cache, because the setter acts only on a
			// different model.
			m_PossibleFeatureTypeIds = new Dictionary<Guid, List<int>>();
			m_RecentlyUsedFeatureTypeIds = new List<int>();
			m_ReadOnly = false;
		}
		#region public methods


		/// <remarks>Reset all properties.</remarks>
		public override void Reset()
		{
			// Fields are written directly instead of through the setters, so no single-property
			// NotifyChange fires. BeginUpdate and EndUpdate bracket the whole reset, and the
			// finally block makes EndUpdate run even if a step throws.
			BeginUpdate();
			try
			{
		        m_DefinitionFile = null;
		        m_DefinitionFileList = null;
				m_StartChainage = 0;
				m_EndChainage = 0;

                m_SegmentationDoUse = false;
                m_AlignmentTaskId = 0;
                // Defaults: a segmentation step of 10, full length on, and both volume output
                // flags on.
                m_SegmentationStep = 10;
		        m_FullLength = true;
				m_DoCreateVolumeFeature = true;
				m_DoCreateVolumeGeometry = true;
				m_UserDefinedSegments = null;
			    m_MethodSegmentationType = SegmentationType.UseSegmentationStep;
				ResetFeatureTypeOptions();
				ResetReportFeatureTypes();
			}
			finally
			{
				EndUpdate();
			}
		}

		private void ResetReportFeatureTypes()
		{
			m_ReportCountFeatureTypeIds = new List<int>();
			m_ReportLengthFeatureTypeIds = new List<int>();
			m_ReportAreaFeatureTypeIds = new List<int>();
		}
		public List<double> GetStartAndEndChainage()
		{
		    // Stays null if the method returns early or throws before the list is created. Callers
		    // get null, an empty list, or two values in the order start, end.
		    List<double> startEndChainage=null;
			try
			{
                const int decimals = 4;
                QuadriModel model = CurrentModel;
				int modelTaskId = AlignmentTaskId;
				if (model == null)
					return null;

				// Selects every feature of the alignment task in memory. Only the first feature of
				// the result and the first spatial attribute of that feature are used, and any
				// missing piece along the way returns null.
				QuadriSelection selectionQuery = new QuadriSelection(model.ModelId);
				selectionQuery.FeatureQuery.SelectAll = true;
				selectionQuery.ChoosenTaskDefinitionIds.Add(modelTaskId);

				object queryResult = model.RunQueryInMemory(selectionQuery);
				QuadriFeatureSet alignmentSet = queryResult as QuadriFeatureSet;
				if (alignmentSet == null)
					return null;

				List<int> fIdsList = alignmentSet.GetFeaturesIdList();
				int alignmentFeatureId = fIdsList.Count;
				QuadriFeatureItem alignment = alignmentSet.GetItemFromIndex(0);
				if (alignment == null)
				    return null;

				QuadriSpatialAttributeSet geometryAttributeSet = alignment.SpatialAttributes;
				if (geometryAttributeSet == null)
					return null;

			    QuadriDesignCurve3DAttribute designCurveAttribute1 = geometryAttributeSet.GetAttributeAt(0) as QuadriDesignCurve3DAttribute;
				if (designCurveAttribute1 == null)
					return null;

			    double handzMin = 0;
			    double handzMax = 0;
				bool hasHas = false;
				QuadriDesignCurveSegmentSet handzSegmentSet = designCurveAttribute1.DesignCurve.HorizontalSegments;
				if (handzSegmentSet != null)
				{
                    // we have horisontal part
				    if (handzSegmentSet.Count > 0)
				    {
                        // Each range runs from the start measure of the first segment to the end
                        // measure of the last. The start is passed through Raise and the end
                        // through Floor, both with 4 decimals. The vertical range below is built
                        // the same way.
                        handzMin = handzSegmentSet.GetStartMeasureAt(0).Raise(decimals);
                        handzMax = handzSegmentSet.GetEndMeasureAt(handzSegmentSet.Count - 1).Floor(decimals);
                        hasHas = true;
				    }
				}

			    double stationMin = 0;
			    double stationMax = 0;
				bool hasstatios = false;
				QuadriDesignCurveSegmentSet stationSegmentSet = designCurveAttribute1.DesignCurve.VerticalSegments;
                // get the values whether handz is null or not, as we might want to create a profile
                if (stationSegmentSet != null)
				{
					if (stationSegmentSet.Count > 0)
					{
                        stationMin = stationSegmentSet.GetStartMeasureAt(0).Raise(decimals);
                        stationMax = stationSegmentSet.GetEndMeasureAt(stationSegmentSet.Count - 1).Floor(decimals);
					    hasstatios = true;
                    }
				}

				startEndChainage = new List<double>();
				double minForAll = 0.0;
				double maxForAll = 0.0;
				// With both parts present the result is their overlap: for example, horizontal 0
				// to 1500 and vertical 20 to 1480 give [20, 1480]. With only a horizontal part its
				// own range is used. With only a vertical part, or neither, the list stays empty.
				if (hasHas & hasstatios)
				{
					minForAll = Math.Max(handzMin, stationMin);
					maxForAll = Math.Min(handzMax, stationMax);
					startEndChainage.Add(minForAll);
					startEndChainage.Add(maxForAll);
				}
				else if (hasHas)
				{
					startEndChainage.Add(handzMin);
					startEndChainage.Add(handzMax);
				}


			}
			catch (Exception)
			{
				// Any exception is logged at info level and swallowed. The method then returns
				// whatever list it had built, which may be null.
				Log.InfoFormat("Could not read chainage start and end");
			}
			return startEndChainage;
		}

		#endregion public methods

        #region Private methods

        #region Private properties

        private static ILog Log
		{
			get
			{
				// The logger is created on first use and kept in the static field shared by all
				// instances.
				return m_Log ?? (m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType));
			}
		}

		/// <summary>
		/// TemplatePath.
		/// </summary>
		public string TemplatePath
		{
			get
			{
				// Resolved in the installed configuration beside the program, not the working directory.
				return Path.Combine(NovapointConfiguration.DefaultConfigFolder, "Templates", "QuantityTakeOff");
			}
		}

		#endregion Private properties
		#endregion Private methods
	}
}
