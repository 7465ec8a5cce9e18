using System.Collections.Generic;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using TerrainModel = Cyvovo.Novapoint.Terrain.MapServiceModel;

namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
    /// <summary>
    /// Class for Options to Orthophoto module
    /// </summary>
    public class OrthophotoToolOptions : ToolOptions
    {
        /// <summary>
        /// Lists start empty rather than null; Reset keeps that rule.
        /// </summary>
        private List<string> m_Paths = new List<string>();
        private List<string> m_AddedPaths = new List<string>();
        private string m_OrthophotoModelGuid = string.Empty;
        private string m_CachePath = string.Empty;

        private TerrainModel m_OrthophotoModel = null;

        public override void Reset()
        {
            // Batches the resets into one change notification.
            BeginUpdate();

            // Both lists are replaced directly, not through the setters, so replacing them raises
            // no extra notification.
            m_Paths = new List<string>();
            m_AddedPaths = new List<string>();
            OrthophotoModelGuid = string.Empty;
            CachePath = string.Empty;
            OrthophotoModel = null;

            EndUpdate();
        }

        /// <summary>
        /// Path for where to cache the data
        /// </summary>
        public string CachePath
        {
            get { return m_CachePath; }
            set
            {
                if (value != m_CachePath)
                {
                    m_CachePath = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// Guid for the orthophoto model
        /// </summary>
        public string OrthophotoModelGuid
        {
            get { return m_OrthophotoModelGuid; }
            set
            {
                if (value != m_OrthophotoModelGuid)
                {
                    m_OrthophotoModelGuid = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// <see cref="List{T}"/> of paths to orthophotos
        /// </summary>
        public List<string> Paths
        {
            get { return m_Paths; }
            set
            {
                // Compared by reference: changing the existing list's contents raises no
                // notification; only assigning another list does.
                if (value != m_Paths)
                {
                    m_Paths = value;
                    NotifyChange();
                }
            }
        }
        /// <summary>
        /// <see cref="List{T}"/> for recently added paths. Removed if we do not confirm the tool (they are cancelled if we stop changes)
        /// </summary>
        public List<string> AddedPaths
        {
            get { return m_AddedPaths; }
            // No notification, since added paths only track what to undo on exit.
            set { m_AddedPaths = value; }
        }

        /// <summary>
        /// Preview model for the ortophoto
        /// </summary>
        public TerrainModel OrthophotoModel
        {
            get { return m_OrthophotoModel; }
            set
            {
                if(value != m_OrthophotoModel)
                {
                    m_OrthophotoModel = value;
                    NotifyChange();
                }
            }
        }
    }
}
