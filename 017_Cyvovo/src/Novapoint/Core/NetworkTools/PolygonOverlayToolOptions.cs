using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Beldalio.Core.IO;

namespace Cyvovo.Novapoint.Core.NetworkTools
{


    /// <summary>
    /// Tool options for PolygonOverlayTool
    /// </summary>
    /// <seealso cref="Cyvovo.Core.Tools.ToolOptions" />
    public class PolygonOverlayToolOptions : ToolOptions
    {
        private static ILog m_Log;

        private QuadriSelection m_PolygonLayerA;
        private QuadriSelection m_PolygonLayerB;
        private PolygonBooleanOperation m_BooleanOperation;
        private int m_StoredOnFeatureId;
        private readonly HashSet<QuadriFeatureItem> m_ResultingFeatures = new HashSet<QuadriFeatureItem>();

        /// <summary>
        /// Initializes a new instance of the <see cref="PolygonOverlayToolOptions"/> class.
        /// </summary>
        public PolygonOverlayToolOptions()
        {
        }


        /// <summary>
        /// Resets this instance.
        /// </summary>
        public override void Reset()
        {
            BeginUpdate();
            try
            {
                m_BooleanOperation = PolygonBooleanOperation.None;
                m_ResultingFeatures.Clear();
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Gets or sets the current model.
        /// </summary>
        /// <value>The current model.</value>
        public QuadriModel CurrentModel { get; set; }


        /// <summary>
        /// Gets or sets the boolean operation.
        /// </summary>
        /// <value>The boolean operation.</value>
        public PolygonBooleanOperation BooleanOperation
        {
            get { return m_BooleanOperation; }
            set
            {
                // Setting the same operation sends no change notification, so it does not mark the
                // tool result as stale.
                if (m_BooleanOperation == value)
                    return;
                m_BooleanOperation = value;
                NotifyChange();
            }
        }

        /// <summary>
        /// Gets or sets the polygon layer a.
        /// </summary>
        /// <value>The polygon layer a.</value>
        public QuadriSelection PolygonLayerA
        {
            get { return m_PolygonLayerA; }
            set
            {
                // Compares by reference, so a new selection object with the same content still
                // counts as a change.
                if (m_PolygonLayerA == value)
                    return;
                m_PolygonLayerA = value;
                NotifyChange();
            }
        }

        /// <summary>
        /// Gets or sets the polygon layer b.
        /// </summary>
        /// <value>The polygon layer b.</value>
        public QuadriSelection PolygonLayerB
        {
            get { return m_PolygonLayerB; }
            set
            {
                if (m_PolygonLayerB == value)
                    return;
                m_PolygonLayerB = value;
                NotifyChange();
            }
        }

        /// <summary>
        /// Gets or sets the stored on feature id.
        /// </summary>
        /// <value>The stored on feature id.</value>
        public int StoredOnFeatureId
        {
            get { return m_StoredOnFeatureId; }
            // This setter sends no change notification, so changing only the feature type does not
            // by itself force a new overlay run.
            set { m_StoredOnFeatureId = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [layers changed].
        /// </summary>
        /// <value><c>true</c> if [layers changed]; otherwise, <c>false</c>.</value>
        public bool LayersChanged
        {
            // Write-only trigger: any assigned value, even false, just sends a change
            // notification.
            set { NotifyChange(); }
        }

        public HashSet<QuadriFeatureItem> ResultingFeatures
        {
            get { return m_ResultingFeatures; }
        }

        public string getBooleanOperationText()
        {
            return getBooleanOperationText(this.BooleanOperation);
        }

        /// <summary>
        /// Returns an empty string when the operation has no caption in the task enum values.
        /// </summary>
        public static string getBooleanOperationText(PolygonBooleanOperation op)
        {
            foreach (TaskPropertyEnumValue modeTaskItem in PolygonOverlayTaskSerializerBase.GetPolygonBooleanOperationEnumValues())
                if (op == (PolygonBooleanOperation)modeTaskItem.Value)
                    return modeTaskItem.Caption;
            // No matching operation found
            return String.Empty;
        }

        /// <summary>
        /// Caption matching is exact and case-sensitive; unknown text maps to None.
        /// </summary>
        public static PolygonBooleanOperation getBooleanOperationValue(string txt)
        {
            foreach (TaskPropertyEnumValue modeTaskItem in PolygonOverlayTaskSerializerBase.GetPolygonBooleanOperationEnumValues())
                if (txt == modeTaskItem.Caption)
                    return (PolygonBooleanOperation)modeTaskItem.Value;
            // No matching operation found
            return PolygonBooleanOperation.None;
        }

        private static ILog Log
        {
            get
            {
                return m_Log ?? (m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType));
            }
        }
    }


}
