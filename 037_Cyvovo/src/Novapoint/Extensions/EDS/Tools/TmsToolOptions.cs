/*
 * Holds the settings a TMS tool edits: the service URL, a map index, the current model, the TMS
 * model, and an EasyAccess project and map. Each setter stores the new value and calls
 * NotifyChange only when the value differs from the stored one under !=, so assigning the same
 * value again raises no change. Reset returns every exposed setting to its start value between
 * BeginUpdate and EndUpdate, grouping the six assignments as one update.
 */
using System;
using Cyvovo.Core.Tools;
using CyvovoWebServices.VPS.Models.EasyAccess;
using EasyAccess_DAL.Models;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Terrain.TMS;

namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
    public class TmsToolOptions : ToolOptions
    {
        #region Fields
        private string m_TmsModelGuid = String.Empty;

        private EasyAccessProject m_EasyAccessProject;
        private Map m_EasyAccessMap;
        private string m_CachePath = String.Empty;
        /// <summary>
        /// -1 is both the initial and the Reset value of TmsMap.
        /// </summary>
        private int m_TmsMap = -1;
        private string m_TmsUrl = String.Empty;
        private QuadriModel m_Model;
        private TmsModel m_TmsModel;
        #endregion

        #region Methods
        public TmsToolOptions()
        {
        }

        /// <summary>
        /// After this, TmsUrl is empty, TmsMap is -1, and the two models, the project and the map
        /// are all null.
        /// </summary>
        public override void Reset()
        {
            BeginUpdate();
            TmsUrl = String.Empty;
            TmsMap = -1;
            CurrentModel = null;
            TmsModel = null;
            EasyAccessProject = null;
            EasyAccessMap = null;
            EndUpdate();
        }
        #endregion

        #region Properties
        public String TmsUrl
        {
            get { return m_TmsUrl; }
            set
            {
                // Strings compare by value here, so setting an equal URL notifies nothing.
                if (value != m_TmsUrl)
                {
                    m_TmsUrl = value;
                    NotifyChange();
                }
            }
        }

        public int TmsMap
        {
            get { return m_TmsMap; }
            set
            {
                if (value != m_TmsMap)
                {
                    m_TmsMap = value;
                    NotifyChange();
                }
            }
        }

        public QuadriModel CurrentModel
        {
            get { return m_Model; }
            set
            {
                if (value != m_Model)
                {
                    m_Model = value;
                    NotifyChange();
                }
            }
        }

        public TmsModel TmsModel
        {
            get { return m_TmsModel; }
            set
            {
                if (value != m_TmsModel)
                {
                    m_TmsModel = value;
                    NotifyChange();
                }
            }
        }

        public EasyAccessProject EasyAccessProject
        {
            get
            {
                return m_EasyAccessProject;
            }
            set
            {
                if (value != m_EasyAccessProject)
                {
                    m_EasyAccessProject = value;
                    NotifyChange();
                }
            }
        }

        public Map EasyAccessMap
        {
            get
            {
                return m_EasyAccessMap;
            }
            set
            {
                if (value != m_EasyAccessMap)
                {
                    m_EasyAccessMap = value;
                    NotifyChange();
                }
            }
        }
        #endregion
    }
}
