namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The date the network tools give the objects they make in the project (the date their edits are made at).
    /// </summary>
    public partial class QuadriProject
    {
        private QuadriDateTime m_ObjectCreateDate = new QuadriDateTime(0, 0);

        /// <summary>
        /// Gets the date objects made in the project get; a date without a value when none was set.
        /// </summary>
        public QuadriDateTime GetObjectCreateDate()
        {
            return m_ObjectCreateDate;
        }

        /// <summary>
        /// Sets the date objects made in the project get.
        /// </summary>
        public void SetObjectCreateDate(QuadriDateTime date)
        {
            m_ObjectCreateDate = date;
        }
    }
}
