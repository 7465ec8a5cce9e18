/*
 * Holds the settings for one layer as a plain mutable record: an include flag, name, description,
 * on, freeze and lock states, a numeric handle, a merge-triangles flag and an existing flag, with
 * no logic applied to any value.
 */
namespace Cyvovo.Novapoint.ImportExport
{
    public class Layer
    {
        private bool m_IncludeLayer;
        private string m_LayerName;
        private string m_LayerDescrption;
        private bool m_LayerOn;
        private bool m_LayerFreeze;
        private bool m_LayerLock;
        private bool m_mergeTriangles;
        /// <summary>
        /// Starts at 0, as m_isExisting starts at false; with the parameterless constructor the
        /// other fields keep the language defaults of false or null.
        /// </summary>
        private ulong m_handle = 0;
        private bool m_isExisting = false;
        public Layer()
        {
        }
        /// <summary>
        /// Stores each argument in its field unchecked, so null strings and a zero handle are kept
        /// as given; handle comes before mergeTrianges in the argument order.
        /// </summary>
        public Layer(bool IncludeLayer, string LayerName, string LayerDescription, bool LayerOn, bool LayerFreeze, bool LayerLock, ulong handle, bool mergeTrianges, bool isExisting)
        {
            m_IncludeLayer = IncludeLayer;
            m_LayerName = LayerName;
            m_LayerDescrption = LayerDescription;
            m_LayerOn = LayerOn;
            m_LayerFreeze = LayerFreeze;
            m_LayerLock = LayerLock;
            m_handle = handle;
            m_mergeTriangles = mergeTrianges;
            m_isExisting = isExisting;
        }
        public bool IncludeLayer
        {
            get { return m_IncludeLayer; }
            set { m_IncludeLayer = value; }
        }
        public string LayerName
        {
            get { return m_LayerName; }
            set { m_LayerName = value; }
        }
        public string LayerDescription
        {
            get { return m_LayerDescrption; }
            set { m_LayerDescrption = value; }
        }
        public ulong Handle
        {
            get { return m_handle; }
            set { m_handle = value; }
        }
        public bool MergeTriangles
        {
            get { return m_mergeTriangles; }
            set { m_mergeTriangles = value; }
        }
        public bool LayerOn
        {
            get { return m_LayerOn; }
            set { m_LayerOn = value; }
        }
        public bool LayerFreeze
        {
            get { return m_LayerFreeze; }
            set { m_LayerFreeze = value; }
        }
        public bool LayerLock
        {
            get { return m_LayerLock; }
            set { m_LayerLock = value; }
        }

        /// <summary>
        /// Exposes m_isExisting under a name that differs from its field, unlike the other
        /// properties.
        /// </summary>
        public bool Existing
        {
            get { return m_isExisting; }
            set { m_isExisting = value; }
        }
    }
}
