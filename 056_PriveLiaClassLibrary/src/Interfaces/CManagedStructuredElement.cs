using structure;

namespace PriveLiaClassLibrary.Interfaces
{
    /// <summary>
    /// One element of the tunnel structure as the element dialogs and the tunnel tree handle it:
    /// its reference line, name, implementation (native class) name, chainage range, interval and
    /// descriptions. The dialogs edit a copy and hand it back.
    /// </summary>
    public class CManagedStructuredElement
    {
        private readonly RefLine m_RefLine;

        public CManagedStructuredElement(RefLine refLine, string name, string implementationName, double fromChainage, double toChainage,
            int refLineNo, double interval, int elementFlags, string description, string elementDescription, long id)
        {
            m_RefLine = refLine;
            Name = name;
            ImplementationName = implementationName;
            FromChainage = fromChainage;
            ToChainage = toChainage;
            RefLineNo = refLineNo;
            Interval = interval;
            ElementFlags = elementFlags;
            Description = description;
            ElementDescription = elementDescription;
            ID = id;
        }

        public CManagedStructuredElement(CManagedStructuredElement other)
            : this(other.m_RefLine, other.Name, other.ImplementationName, other.FromChainage, other.ToChainage, other.RefLineNo,
                other.Interval, other.ElementFlags, other.Description, other.ElementDescription, other.ID)
        {
        }

        public string Name { get; set; }

        /// <summary>
        /// The native class of the element, e.g. "CBasePerimeter" or "CBaseRefLine".
        /// </summary>
        public string ImplementationName { get; private set; }

        public double FromChainage { get; set; }

        public double ToChainage { get; set; }

        public void SetFromChainage(double chainage)
        {
            FromChainage = chainage;
        }

        public void SetToChainage(double chainage)
        {
            ToChainage = chainage;
        }

        public int RefLineNo { get; private set; }

        public double Interval { get; set; }

        public int ElementFlags { get; private set; }

        public string Description { get; private set; }

        public string ElementDescription { get; set; }

        public long ID { get; private set; }
    }
}
