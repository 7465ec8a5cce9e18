/*
 * Holds the settings for creating a new model: name, location, CRS file location, whether to
 * create a binder folder, the binder name and a template. The strings start empty and the flag
 * starts false. Each property reads and writes its field without checks.
 */
namespace Cyvovo.Novapoint.Forms
{
    public class NewModelArgs
    {
        private string m_Name = "";
        private string m_Location = "";
        private string m_CrsFileLocation = "";
        private bool m_CreateBinderFolder = false;
        private string m_BinderName = "";
        /// <summary>
        /// Stays null until Template is set, because no default is assigned here.
        /// </summary>
        private Cyvovo.Core.Templates.Template m_Template;

        public NewModelArgs() { } 
        
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string Location
        {
            get { return m_Location; }
            set { m_Location = value; }
        }

        public string CrsFileLocation
        {
            get { return m_CrsFileLocation; }
            set { m_CrsFileLocation = value; }
        }

        public bool CreateBinderFolder
        {
            get { return m_CreateBinderFolder; }
            set { m_CreateBinderFolder = value; }
        }

        public string BinderName
        {
            get { return m_BinderName; }
            set { m_BinderName = value; }
        }

        public Cyvovo.Core.Templates.Template Template
        {
            get { 
                    return m_Template; }
            set { m_Template = value;
            }
        }
    }
}
