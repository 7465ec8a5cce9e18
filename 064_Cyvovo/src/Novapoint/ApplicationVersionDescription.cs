namespace Cyvovo.Novapoint
{
    /// <summary>
    /// A version of the program: its company, product and version, and the name of the folder its
    /// configuration and user data are kept in.
    /// </summary>
    public class ApplicationVersionDescription
    {
        public ApplicationVersionDescription(string company, string product, string version, string configurationFolderName)
        {
            Company = company;
            Product = product;
            Version = version;
            ConfigurationFolderName = configurationFolderName;
        }

        public string Company { get; }

        public string Product { get; }

        public string Version { get; }

        public string ConfigurationFolderName { get; }
    }
}
