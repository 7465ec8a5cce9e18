/*
 * Holds the options of the download tool: the current model, plus fixed answers for the
 * IFeatureTypeToolOptions members.
 */
using System.Collections.Generic;
using Cyvovo.Core.Tools;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core.Tools;
using QuadriModel = Cyvovo.Novapoint.Core.QuadriModel;

namespace Cyvovo.Beldalio.Extensions.SketchUp.Tools
{
    public class SketchUp3DWarehouseToolOptions : ToolOptions, IFeatureTypeToolOptions
    {
        public override void Reset()
        {
            BeginUpdate();
            CurrentModel = null;
            EndUpdate();
        }

        /// <summary>
        /// Static list, so every instance shares it, and PossibleFeatureTypeIds hands out this same
        /// list object.
        /// </summary>
        private static List<int> m_PossibleFeatureTypeIds = new List<int>() { 1111001, 1570002, 2750073, 1700020 };

        private QuadriModel m_Model;

        public QuadriModel CurrentModel
        {
            get { return m_Model; }
            set
            {
                // Notification fires only when a different model reference is assigned.
                if (value != m_Model)
                {
                    m_Model = value;
                    NotifyChange();
                }
            }
        }

        public ICollection<int> PossibleFeatureTypeIds
        {
            get { return m_PossibleFeatureTypeIds; }
        }

        /// <summary>
        /// Always reports the first id of the list above; the setter discards any assignment.
        /// </summary>
        public int SelectedFeatureType
        {
            get { return 1111001; }
            set { }
        }

        public ICollection<int> RecentlyUsedFeatureTypeIds
        {
            // Returns null rather than an empty collection.
            get { return null; }
        }

        public bool ReadOnly
        {
            get { return false; }
        }


        public string EmptyText
        {
            // Fixed placeholder text, the same for every instance.
            get { return "Select Output Feature"; }
        }
    }
}
