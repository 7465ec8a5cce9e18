using System.Collections.Generic;

namespace Cyvovo.Beldalio.Extensions.Design
{
    /// <summary>
    /// The trenches of a water and sewer task that the quantity report can be made for, and the ones chosen.
    /// </summary>
    public class TrenchSelectionOptions
    {
        public TrenchSelectionOptions()
        {
            AllTrenches = new List<TrenchTask>();
            Selection = new List<TrenchTask>();
        }

        public List<TrenchTask> AllTrenches { get; private set; }

        public List<TrenchTask> Selection { get; private set; }
    }
}
