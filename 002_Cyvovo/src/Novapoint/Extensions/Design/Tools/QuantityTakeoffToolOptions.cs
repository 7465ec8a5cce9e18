/*
 * Quantity takeoff options adding an Xxx number, a task selection and a list of QTFeature elements
 * to the base options; none of these three setters raises NotifyChange.
 */
using System.Collections.Generic;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core.Tools;



namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public class QuantityTakeoffToolOptions : QuantityTakeoffBaseOptions
    {
        #region constructor/destructor

        public QuantityTakeoffToolOptions()
            : base()
        {
        }

        #endregion

        #region member variables

        private int m_Xxx;
        private QuadriSelection m_QuantityTakeoffTaskSelection;
        private List<QTFeature> m_FeatureElements;
        private static log4net.ILog m_Log;
        #endregion

        #region properties
        public int Xxx
        {
            get { return m_Xxx; }
            set { m_Xxx = value; }
        }

        public QuadriSelection QuantityTakeoffTaskSelection
        {
            get { return m_QuantityTakeoffTaskSelection; }
            set { m_QuantityTakeoffTaskSelection = value; }
        }


        public List<QTFeature> FeatureElements
        {
            get { return m_FeatureElements; }
            set
            {
                if (value != m_FeatureElements)
                {
                    m_FeatureElements = value;
                }
            }
        }

        #endregion

        #region methods
        /// <summary>
        /// Needs a list in place: Reset creates one, otherwise FeatureElements must have been set,
        /// since a null list makes Add throw NullReferenceException.
        /// </summary>
        public void AddFeature(QTFeature featureElement)
        {
            m_FeatureElements.Add(featureElement);
        }

        /// <summary>
        /// After base.Reset, writes the fields directly: Xxx becomes zero, the selection null and
        /// the list a new empty one; the old list object is dropped, not cleared. EndUpdate runs in
        /// finally.
        /// </summary>
        public override void Reset()
        {
            BeginUpdate();
            try
            {
                base.Reset();

                m_Xxx = 0;

                m_QuantityTakeoffTaskSelection = null;
                m_FeatureElements = new List<QTFeature>();

            }
            finally
            {
                EndUpdate();
            }
        }

        #region logging
        /// <summary>
        /// Created on first access and kept in the static field for all instances.
        /// </summary>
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
        #endregion



        #endregion
    }
}
