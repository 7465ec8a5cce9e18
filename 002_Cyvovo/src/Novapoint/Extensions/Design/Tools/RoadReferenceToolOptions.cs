/*
 * Attached project file options that also hold a current model and a road task id; Reset clears
 * the base fields and sets the id to zero within one BeginUpdate/EndUpdate pair, and only the id
 * notifies on change.
 */
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public class RoadReferenceToolOptions : AttachedProjectFileToolOptions
    {

        #region properties
        public QuadriModel CurrentModel { get; set; }
        private int m_RoadTaskId;
        #endregion

        #region methods

        public override void Reset()
        {
            BeginUpdate();
            base.Reset();
            RoadTaskId = 0;
            EndUpdate();
        }

        #endregion
        #region Properties
        public int RoadTaskId
        {
            get { return m_RoadTaskId; }
            set
            {
                if (value != m_RoadTaskId)
                {
                    m_RoadTaskId = value;
                    NotifyChange();
                }
            }
        }

        #endregion
    }
}
