/*
 * Holds the settings and working state for an object-classification tool: the model being worked
 * on, an optional single active net element, template files loaded into a template manager, a set
 * of resulting features, and lists of location and functional-system settings plus dummy codes.
 * Reset restores defaults at the start of a run. The TemplateFiles and HasClassifiedFeatureType
 * setters raise NotifyChange only when the value actually changes. SetActiveNetElement depends on
 * CurrentModel being set first. ToCoClassLocInfo turns the location settings into LocationCodeInfo
 * records.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyvovo.Core.Model;
using Cyvovo.Core.Templates;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core.Network.CoClass;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    /// <summary>
    /// Settings for one location feature type: the ids of its code and code-number attribute types,
    /// the digit count of the code number (default 2), and default values.
    /// </summary>
    public class LocationFeatureInfo
    {
        public int LocationFeatureTypeId;
        public int LocFeatureCodeATypeId;
        public int LocFeatureCodeNumberATypeId;
        public int FeatureCodeATypeId;
        public int FeatureCodeNumberATypeId;
        public int NumberOfDigitInCodeNumber = 2;
        public string DefaultValue = String.Empty;
        public string DefaultRN = "#";
    }

    /// <summary>
    /// Settings for one functional system category, with digit counts and defaults for its type and
    /// running number.
    /// </summary>
    public class FunctionalSystemInfo
    {
        public string CatId;
        public int NumDigitInType;
        public int MappedRNATypeId;
        public int NumDigitInRunningNumber = 2;
        public string DefaultCode = String.Empty;
        public string DefaultType = "";
        public string DefaultRunningNumber = "##";
    }

    public class ClassifyObjectsToolOptions : ToolOptions
    {
        private readonly TemplateManager m_templateManager = new TemplateManager();
        /// <summary>
        /// Readonly and exposed through ResultingFeatures, so callers fill this set directly; Reset
        /// empties it.
        /// </summary>
        private readonly HashSet<QuadriFeatureItem> m_resultingFeatures = new HashSet<QuadriFeatureItem>();
        private bool m_hasClassifiedFeatureType = true;
        private QuadriDateTime m_currentDate;
        private string[] m_templateFiles;
        private List<KeyValuePair<int, AttributeId>> m_coClassTag2AtId = new List<KeyValuePair<int, AttributeId>>();
        private QuadriModel m_currentModel;
        private List<LocationFeatureInfo> m_locationFeatureInfos = new List<LocationFeatureInfo>();
        private List<FunctionalSystemInfo> m_funcSysInfos = new List<FunctionalSystemInfo>();
        private QuadriNetElementSet m_activeNetElements;

        public string DummyAreaCode { get; set; } = String.Empty;
        public string DummyComplexCode { get; set; } = String.Empty;
        public string DummyZoneCode { get; set; } = String.Empty;
        public string DummyEntityCode { get; set; } = String.Empty;
        public string DummySpaceCode { get; set; } = String.Empty;
        public string DummyFuncCode { get; set; } = String.Empty;
        public string DummyConstructiveCode { get; set; } = String.Empty;
        public string DummyComponentCode { get; set; } = String.Empty;
        public double ConnectToLinkSeqSearchDistance { get; set; } = 500;

        /// <summary>
        /// Sets the date to now and restores defaults for the dummy area, complex, zone, entity and
        /// space codes, the search distance, and the lists. It assigns m_templateFiles directly, so
        /// the template manager's categories are left as they were and no change is notified.
        /// </summary>
        public override void Reset()
        {
            m_currentDate = new QuadriDateTime(DateTime.Now);
            m_templateFiles = new string[0];
            m_resultingFeatures.Clear();
            m_currentModel = null;
            m_hasClassifiedFeatureType = true;
            DummyAreaCode = string.Empty;
            DummyComplexCode = string.Empty;
            DummyZoneCode = string.Empty;
            DummyEntityCode = string.Empty;
            DummySpaceCode = string.Empty;
            ConnectToLinkSeqSearchDistance = 500;
            m_coClassTag2AtId.Clear();
            m_locationFeatureInfos.Clear();
            m_funcSysInfos.Clear();
            m_activeNetElements = null;
        }

        public QuadriModel CurrentModel
        {
            get { return m_currentModel; }
            set { m_currentModel = value; }
        }

        public QuadriNetElementSet ActiveNetElements
        {
            get { return m_activeNetElements; }
        }

        public QuadriProject CurrentProject
        {
            get { return m_currentModel?.Project; }
        }

        public HashSet<QuadriFeatureItem> ResultingFeatures
        {
            get { return m_resultingFeatures; }
        }

        public TemplateManager TemplateManager
        {
            get { return m_templateManager; }
        }

        public QuadriDateTime CurrentDate
        {
            get
            {
                return m_currentDate;
            }
            set
            {
                m_currentDate = value;
            }
        }

        public string[] TemplateFiles
        {
            get
            {
                return m_templateFiles;
            }
            set
            {
                // This is a reference comparison: passing the same array instance does nothing,
                // while a new array with identical contents reloads the templates.
                if (value != m_templateFiles)
                {
                    m_templateFiles = value;
                    // Existing categories are always cleared, so setting null leaves the manager
                    // with no templates.
                    m_templateManager.TemplateCategories.Clear();
                    if (m_templateFiles != null)
                    {
                        // Only paths ending in ".Template.xml" are loaded, ignoring case. For
                        // example, "a.template.XML" is kept and "a.xml" is skipped.
                        var categories =
                            TemplateManager.CreateCategoryFromFiles(m_templateFiles.Where(f => f.EndsWith(".Template.xml", StringComparison.InvariantCultureIgnoreCase)).Select(f => new FileInfo(f)), null);
                        m_templateManager.TemplateCategories.Add(categories);
                    }
                    NotifyChange();
                }
            }
        }


        public IEnumerable<Template> Templates
        {
            // Flattens the templates of every category. The query is lazy, so it reflects the
            // categories present at the time it is enumerated.
            get { return m_templateManager.TemplateCategories.SelectMany(category => category.Templates); }
        }

        public bool HasClassifiedFeatureType
        {
            get { return m_hasClassifiedFeatureType; }
            set
            {
                if (m_hasClassifiedFeatureType != value)
                {
                    m_hasClassifiedFeatureType = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// Returns false when no model is set or when the element belongs to another model. In
        /// those cases the current active set is left unchanged. A null element clears the active
        /// set.
        /// </summary>
        public bool SetActiveNetElement(QuadriNetElementItem netElement)
        {
            if (m_currentModel == null)
                return false;

            if (netElement == null)
                m_activeNetElements = null;
            else
            {
                if (!netElement.Model.Equals(m_currentModel))
                    return false;

                // Builds a fresh set holding only this element, replacing any earlier active set.
                m_activeNetElements = m_currentModel.Project.GetEmptyNetElementSet();
                m_activeNetElements.AddItem(netElement);
            }
            return true;
        }

        public List<KeyValuePair<int, AttributeId>> CoClassTag2AtId
        {
            get { return m_coClassTag2AtId; }
        }

        public List<LocationFeatureInfo> LocationFeatureInfos
        {
            get { return m_locationFeatureInfos; }
        }

        public List<FunctionalSystemInfo> FunctionalSystemInfos
        {
            get { return m_funcSysInfos; }
        }

        public List<LocationCodeInfo> ToCoClassLocInfo()
        {
            // The capacity is preset to the source count because each location info yields exactly
            // one record.
            List<LocationCodeInfo> coClassInfo = new List<LocationCodeInfo>(m_locationFeatureInfos.Count);
            foreach (var info in m_locationFeatureInfos)
            {
                // Only five fields are carried over; FeatureCodeATypeId, FeatureCodeNumberATypeId
                // and DefaultValue are not part of the record.
                coClassInfo.Add(new LocationCodeInfo()
                {
                    locFTypeId = info.LocationFeatureTypeId,
                    locCodeATypeId = info.LocFeatureCodeATypeId,
                    locCodeNumberTypeId = info.LocFeatureCodeNumberATypeId,
                    locNumberOfDigitInRN = info.NumberOfDigitInCodeNumber,
                    defaultRn = info.DefaultRN,
                });
            }

            return coClassInfo;
        }
    }
}
