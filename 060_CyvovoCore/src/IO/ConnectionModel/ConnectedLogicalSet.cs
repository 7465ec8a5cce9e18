/*
 * Treats a logical set as a file with one extra SetType string, which is copied along with every
 * value ConnectedFile copies.
 */
namespace Cyvovo.Core.IO.ConnectionModel
{
    public class ConnectedLogicalSet : ConnectedFile 
    {
        public ConnectedLogicalSet() : base()
        {

        }

        public ConnectedLogicalSet(ConnectedLogicalSet other) : base(other)
        {
            SetType = other.SetType;
        }

        public string SetType { get; set; }
    }
}
