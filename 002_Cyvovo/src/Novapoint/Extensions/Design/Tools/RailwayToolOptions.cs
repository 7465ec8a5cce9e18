/*
 * Railway options on top of the road options base: track layout, a double-track task reference by
 * id and GUID, side, offset, a vertical alignment flag, priority control and generic attribute
 * sub-options, and a phase. Track layout and side are set as integers, and their setters derive
 * the display texts read through Tracks and Side.
 */
using System;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Extensions.Design.Properties;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public class RailwayToolOptions : RoadToolOptionsBase
    {

        #region constructor/destructor
        /// <summary>
        /// Creates both sub-options here; GenericAttributeOption has no setter, so this is its only
        /// assignment.
        /// </summary>
        public RailwayToolOptions() : base()
        {
            PriorityControlOptions = new PriorityControlOptions();

            GenericAttributeOption = new GenericAttributeOptions();
        }
        #endregion

        #region methods

        /// <summary>
        /// Writes the backing fields directly, so only base.Reset and the sub-option resets can
        /// raise notifications. TracksValue and SideValue keep their numbers while the texts become
        /// empty, and Phase becomes the description of QuadriPhaseAttributeEnumType.Current.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            m_Tracks = "";
            m_DoubleTrackTaskId = 0;
            m_DoubleTrackTaskGuid = Guid.Empty;
            m_Side = "";
            m_Offset = 0;
            m_VerticalAlignRefTrackOnly = false;

            PriorityControlOptions?.Reset();
            GenericAttributeOption?.Reset();

            Phase = EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(QuadriPhaseAttributeEnumType.Current);
        }

        #endregion

        #region member variables
        private string m_Tracks;
        private int m_TracksValue;
        private int m_DoubleTrackTaskId;
        private Guid m_DoubleTrackTaskGuid;
        private bool m_VerticalAlignRefTrackOnly;
        private string m_Side;
        private int m_SideValue;
        private double m_Offset;
        
        #endregion

        #region properties
        public string Tracks { get { return m_Tracks; } }

        /// <summary>
        /// Maps 0 or 1 to the single track text, 2 to the parallel double track text and 3 to the
        /// double track alignment text; any other number keeps the previous text. Changing from 1
        /// to 3 stores 3, sets the alignment text and notifies.
        /// </summary>
        public int TracksValue
        {
            get { return m_TracksValue; }
            set
            {
                if (value != m_TracksValue)
                {
                    m_TracksValue = value;
                    if (m_TracksValue == 0 || m_TracksValue == 1)
                        m_Tracks = RibbonResources.RailwayTrackType_Single;
                    else if (m_TracksValue == 2)
                        m_Tracks = RibbonResources.RailwaySideTrack_DoubleParallel;
                    else if (m_TracksValue == 3)
                        m_Tracks = RibbonResources.RailwaySideTrack_DoubleAlignment;

                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// Unlike the GUID, setting the id raises no change notification.
        /// </summary>
        public int DoubleTrackTaskId
        {
            get { return m_DoubleTrackTaskId; }
            set { m_DoubleTrackTaskId = value; }
        }

        public Guid DoubleTrackTaskGuid
        {
            get { return m_DoubleTrackTaskGuid; }
            set
            {
                if (value != m_DoubleTrackTaskGuid)
                {
                    m_DoubleTrackTaskGuid = value;
                    NotifyChange();
                }
            }
        }

        public string Side { get { return m_Side; } }

        /// <summary>
        /// 0 or 1 gives the left side text, 2 the right side text; other numbers keep the previous
        /// text but still notify.
        /// </summary>
        public int SideValue
        {
            get { return m_SideValue; }
            set
            {
                if (value != m_SideValue)
                {
                    m_SideValue = value;
                    if (m_SideValue == 0 || m_SideValue == 1)
                        m_Side = RibbonResources.RailwaySideTrack_Left;
                    else if (m_SideValue == 2)
                        m_Side = RibbonResources.RailwaySideTrack_Right;
                    NotifyChange();
                }
            }
        }

        public double Offset
        {
            get { return m_Offset; }
            set
            {
                // Exact double comparison: any difference, however small, counts as a change.
                if (value != m_Offset)
                {
                    m_Offset = value;
                    NotifyChange();
                }
            }
        }
        public bool VerticalAlignRefTrackOnly
        {
            get { return m_VerticalAlignRefTrackOnly; }
            set
            {
                if (value != m_VerticalAlignRefTrackOnly)
                {
                    m_VerticalAlignRefTrackOnly = value;
                    NotifyChange();
                }
            }
        }

        #endregion

        #region logging
        private static log4net.ILog Log
        {
            get
            {
                return m_Log ??
                       (m_Log =
                        log4net.LogManager.GetLogger(
                          System.Reflection.MethodBase.GetCurrentMethod().DeclaringType));
            }
        }
        private static log4net.ILog m_Log;
        #endregion

        public GenericAttributeOptions GenericAttributeOption { get; }

        public string Phase { get; set; }
    }
}
