// Stand-in for the model server client library (QuadriBIMClientAPI): the changes a change set makes to the net elements of one type.
using System.Collections.Generic;

namespace QuadriBIMClientAPI.Model
{
    public class NetElementTypeChange
    {
        public NetElementTypeChange(string name)
        {
            Name = name;
            NetElementList = new List<NetElement>();
        }

        public string Name { get; private set; }

        public List<NetElement> NetElementList { get; private set; }
    }
}
