namespace Cyvovo.Novapoint.Core
{
    /// <summary>   A required type registry arguments. </summary>
    public class RequiredTypeRegistryArgs
    {
        /// <summary>   Constructor. </summary>
        ///
        /// <param name="projectName">      The project's name. </param>
        /// <param name="typeRegistryId">   Identifier of the type registry. </param>
        /// <param name="producer">         The producer. </param>
        /// <param name="owner">            The owner. </param>
        public RequiredTypeRegistryArgs(string projectName, int typeRegistryId, string producer, string owner)
        {
            this.ProjectName = projectName;
            this.TypeRegistryId = typeRegistryId;
            this.Producer = producer;
            this.Owner = owner;
        }


        /// <summary>   Gets or sets the name of the project. </summary>
        /// <value> The name of the project. </value>
        public string ProjectName
        {
            get { return m_ProjectName; }
            set { m_ProjectName = value; }
        }


        /// <summary>   Gets or sets the identifier of the type registry. </summary>
        /// <value> The identifier of the type registry. </value>
        public int TypeRegistryId
        {
            get { return m_TypeRegistryId; }
            set { m_TypeRegistryId = value; }
        }


        /// <summary>   Gets or sets the producer. </summary>
        /// <value> The producer. </value>
        public string Producer
        {
            get { return m_Producer; }
            set { m_Producer = value; }
        }


        /// <summary>   Gets or sets the owner. </summary>
        /// <value> The owner. </value>
        public string Owner
        {
            get { return m_Owner; }
            set { m_Owner = value; }
        }


        private string m_ProjectName;
        private int m_TypeRegistryId;
        private string m_Producer;
        private string m_Owner;
    }
}
