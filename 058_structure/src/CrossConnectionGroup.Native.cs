using System.Linq;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public unsafe partial class CrossConnectionGroup
    {
        /// <summary>
        /// A new, empty group of the reference line, spanning the line until it has connections.
        /// </summary>
        public CrossConnectionGroup(RefLine parent) : this(NativeRecord.New<CCrossConnectionGroup>(), true)
        {
            NativeRecord.Set(m_native, "RefLineNo", parent.GetRefLineNo());
            NativeRecord.Set(m_native, "FromChainage", parent.GetFromChainage());
            NativeRecord.Set(m_native, "ToChainage", parent.GetToChainage());
        }

        /// <summary>
        /// A copy of the group with copies of its connections.
        /// </summary>
        public CrossConnectionGroup CloneElement()
        {
            return new CrossConnectionGroup(NativeRecord.Clone(m_native), true);
        }

        public string GetName()
        {
            return NativeRecord.Get<string>(m_native, "Name") ?? "";
        }

        public void SetName(string name)
        {
            NativeRecord.Set(m_native, "Name", name ?? "");
        }

        /// <summary>
        /// The first chainage of the group's connections (the line's start while it has none).
        /// </summary>
        public double FromChainage
        {
            get { return GetNCrossConnections() == 0 ? NativeRecord.Get<double>(m_native, "FromChainage") : Chainages().Min(); }
        }

        /// <summary>
        /// The last chainage of the group's connections (the line's end while it has none).
        /// </summary>
        public double ToChainage
        {
            get { return GetNCrossConnections() == 0 ? NativeRecord.Get<double>(m_native, "ToChainage") : Chainages().Max(); }
        }

        /// <summary>
        /// A new connection at the end of the group, at chainage 0 until set; it stays the group's.
        /// </summary>
        public BaseCrossConnection AddCrossConnection()
        {
            return new BaseCrossConnection(Module1.kaj(m_native), false);
        }

        private double[] Chainages()
        {
            double[] chainages = new double[GetNCrossConnections()];
            for (int i = 0; i < chainages.Length; i++)
                chainages[i] = GetCrossConnectionAt(i).Chainage;
            return chainages;
        }
    }
}
