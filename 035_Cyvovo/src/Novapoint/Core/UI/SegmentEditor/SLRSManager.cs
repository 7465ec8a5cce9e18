/*
 * Holds shared linear reference objects for the segment editor. It keeps one road reference system
 * per project session, created on first request, and one alignment formatter used by all callers.
 * IsSLRSEnabled is a fixed switch read by the settings manager.
 */
namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    using log4net;
    using System;
    using System.Collections.Generic;
    using Cyvovo.Novapoint.Core;
    using Cyvovo.Novapoint.Core.LinearReferences;

    internal class SLRSManager
    {
        // Fields
        private static readonly Dictionary<int, LinearReferenceSystem> LinearReferenceSystems = new Dictionary<int, LinearReferenceSystem>();
        private static AlignmentLinearReferenceSystem m_AlignmentSLRS = new AlignmentLinearReferenceSystem();

        public static LinearReferenceSystem GetLinearReferenceSystem(QuadriModel model)
        {
            QuadriProject project = model.Project;
            int SessionId = project.SessionId;

            try
            {
                LinearReferenceSystem rslt = null;
                if (!LinearReferenceSystems.TryGetValue(SessionId, out rslt))
                {
                    rslt = LinearReferenceSystemManager.MakeLinearReferenceSystem(project, "Nvdb.RoadReference");
                    LinearReferenceSystems[SessionId] = rslt;
                }

                return rslt;
            }
            catch (Exception ex)
            {
                ILog err_logger = log4net.LogManager.GetLogger("SLRSManager");
                err_logger.Error(ex.Message, ex);
                // Because null is cached, later calls for this session get null straight from the
                // cache without trying creation again.
                LinearReferenceSystems[SessionId] = null;
                return null;
            }
        }

        // Properties
        public static AlignmentLinearReferenceSystem AlignmentSLRS
        {
            get
            {
                return m_AlignmentSLRS;
            }
        }

        public static bool IsSLRSEnabled
        {
            get
            {
                return true;
            }
        }
    }
}
