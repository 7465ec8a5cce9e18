/*
 * Tool options that add a reference alignment task id and a reference line condition. Each raises
 * a change notification only when its value actually changes.
 */
using Cyvovo.Core.Model;
using Cyvovo.Core;
using Cyvovo.Beldalio;
using Cyvovo.Core.Utils;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Extensions.Design.Tools;

namespace Cyvovo.Beldalio.Extensions.Design.Tools
{
    public class AlignmentBasedToolOptions : AttachedProjectAndConversionFileToolOptions
    {
        private int m_ReferenceAlignmentTaskId;
        private ICondition m_ReferenceLineFeatureCondition;

        public override void Reset()
        {
            // Runs the resets between BeginUpdate and EndUpdate; the finally block ends the update
            // even if base.Reset throws.
            BeginUpdate();
            try
            {
                base.Reset();

                ReferenceAlignmentTaskId = 0;
                ReferenceLineFeatureCondition = null;
            }
            finally
            {
                EndUpdate();
            }
        }

        public int ReferenceAlignmentTaskId
        {
            get { return m_ReferenceAlignmentTaskId; }
            set
            {
                if (value == m_ReferenceAlignmentTaskId) return;

                m_ReferenceAlignmentTaskId = value;
                NotifyChange();
            }
        }
        public ICondition ReferenceLineFeatureCondition
        {
            get { return m_ReferenceLineFeatureCondition; }
            set
            {
                // Interface values compare by reference here, so an equal but distinct condition
                // object still counts as a change.
                if (value == m_ReferenceLineFeatureCondition) return;

                m_ReferenceLineFeatureCondition = value;
                NotifyChange();
            }
        }
    }
}
