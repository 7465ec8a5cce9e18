// Stand-in for the native model engine (nvdb): the net elements a NetElementSet stands for.

namespace nvdb
{
    using System.Collections.Generic;

    /// <summary>The net elements of a net element set, in the set's order, and the project database they belong to.</summary>
    public sealed class NetElementSetData : List<NetElementData>
    {
        public readonly ProjectData Project;

        public NetElementSetData(ProjectData project, IEnumerable<NetElementData> netElements)
            : base(netElements)
        {
            Project = project;
        }
    }
}
