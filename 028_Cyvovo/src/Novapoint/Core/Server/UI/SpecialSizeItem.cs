namespace Cyvovo.Novapoint.Core.Server.UI
{
    internal class SpecialSizeItem : IObjectSizeItem
    {
        MemorySize m_Size;

        public SpecialSizeItem()
        {
            // Gives special rows a non-null Id, so code that reads Id never needs a null check.
            Id = new SpecialInteger("");
        }

        public string CategoryName { get; set; }

        public SpecialInteger Id { get; set; }

        public string Name { get; set; }

        public MemorySize Size
        {
            get
            {
                return m_Size;
            }
        }

        public void SetSize(ulong size)
        {
            // MemorySize is assigned through its field rather than the property, so the change
            // also holds if MemorySize is a struct.
            m_Size.Value = size;
        }

        public string TypeName { get; set; }

        /// <summary>
        /// Special rows always have an empty status, so they never count as new or changed.
        /// </summary>
        public string Status
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
