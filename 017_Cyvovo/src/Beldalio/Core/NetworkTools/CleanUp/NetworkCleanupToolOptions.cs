/*
 * Holds the cleanup tool's settings: the chosen methods, the selections, the template file name
 * and a factory whose Methods list starts filled with the available methods. Assigning
 * MethodExecuters always raises NotifyChange, while the two selection setters raise it only when
 * the new value differs from the stored one.
 */
using Cyvovo.Novapoint.Core.Tools;
namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp
{
    using System.Collections.Generic;
    
    using Cyvovo.Core.Model;
    using Cyvovo.Core.Tools;
    
    public class NetworkCleanupToolOptions : ToolOptions, IMethodExecuterListToolOptions
    {
        /// <summary>
        /// Null until a task or the user supplies methods; DoRunDelegate and CanRun treat null like
        /// an empty list.
        /// </summary>
        private List<MethodExecuter> m_executerList;
        private QuadriFeatureSet m_selectedFeatures;
        private SelectionSet m_selectedNetElements;

        public NetworkCleanupToolOptions()
        {
            this.FeatureQueryOptions = null;
            this.Factory = new NetworkMethodExecuterFactory();
            this.Factory.Methods = Factory.CreateAvailableMethods();
            // Reset clears only the method list and the selected features; the selected net
            // elements and the factory are kept.
            this.Reset();
        }

        public sealed override void Reset()
        {
            m_executerList = null;
            m_selectedFeatures = null;
        }

        public List<MethodExecuter> MethodExecuters
        {
            get
            {
                return m_executerList;
            }
            set
            {
                m_executerList = value;
                NotifyChange();
            }
        }

        public QuadriFeatureSet SelectedFeatures
        {
            get
            {
                return m_selectedFeatures;
            }
            set
            {
                if (value != m_selectedFeatures)
                {
                    m_selectedFeatures = value;
                    NotifyChange();
                }
            }
        }

        public SelectionSet SelectedNetElements
        {
            get
            {
                return m_selectedNetElements;
            }
            set
            {
                if (value != m_selectedNetElements)
                {
                    m_selectedNetElements = value;
                    NotifyChange();
                }
            }
        }
        public MethodExecuterFactory Factory
        {
            get;
            set;
        }

        /// <summary>
        /// Assigned only in the constructor, where it is set to null.
        /// </summary>
        public FeatureQueryToolOptions FeatureQueryOptions
        {
            get;
        }

        public string MethodsTemplateFile
        {
            get;
            set;
        }
    }
}
