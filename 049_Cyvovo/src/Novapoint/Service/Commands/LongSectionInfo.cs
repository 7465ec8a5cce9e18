using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// A long section presentation as a client reads or writes it: its name, drawing rule, how far it reaches to
    /// each side of its baseline, and the baseline's vertices when sketched.
    /// </summary>
    [Serializable]
    public class LongSectionInfo
    {
        public string Name { get; set; }

        public string DrawingRuleName { get; set; }

        public double SectionDepthLeft { get; set; }

        public double SectionDepthRight { get; set; }

        public List<Point> Vertexes { get; } = new List<Point>();
    }
}
