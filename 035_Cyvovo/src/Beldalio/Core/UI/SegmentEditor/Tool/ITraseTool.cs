/*
 * Checks for, and performs, a km reference split at a date, using feature type and attribute ids.
 */
using System;

namespace Cyvovo.Beldalio.Core.UI.SegmentEditor.Tool
{
    public interface ITraseTool
    {
        bool CanSplitKmReference(int sideTrackFtypeId, int sporSegTypeId);

        void SplitKmReference(DateTime date, int sideTrackFtypeId, int sideTracKmAt, int sporSegTypeId, int sporSegFromKmAt, int sporSegToKmAt);
    }
}
