// Stand-in for Brimeto TrimBim: OwnerHistoryChangeAction (Brimeto.Technology.TrimBim), written from what our callers use.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Tekla.Common.Geometry;

namespace Brimeto.Technology.TrimBim
{
    public enum OwnerHistoryChangeAction
    {
        NOCHANGE,
        MODIFIED,
        ADDED,
        DELETED
    }
}
