using System;
using System.Collections.Generic;
using PriveLia.Source;

namespace PriveLia.Controls
{
    /// <summary>
    /// The dependency warnings the reference line presenter's items now raise (none when all is well).
    /// </summary>
    public class DependencyIssuesChangedEventArgs : EventArgs
    {
        public DependencyIssuesChangedEventArgs(List<DependencyWarning> dependencyWarnings)
        {
            DependencyWarnings = dependencyWarnings;
        }

        public List<DependencyWarning> DependencyWarnings { get; private set; }
    }
}
