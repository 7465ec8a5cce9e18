using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// The options of <see cref="QuadriDcmConnectionTool"/>: the address of the Quadri DCM service, the import's
    /// file options it fills and the model the import reads into.
    /// </summary>
    public class QuadriDcmConnectionToolOptions : ToolOptions
    {
        private string m_Url;

        /// <summary>
        /// The address of the service.
        /// </summary>
        public string Url
        {
            get { return m_Url; }
            set
            {
                if (m_Url != value)
                {
                    m_Url = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// The file options of the import the service is read by.
        /// </summary>
        public OpenFileToolOptions FileOptions { get; set; }

        /// <summary>
        /// The model the import reads into.
        /// </summary>
        public QuadriModel CurrentModel { get; set; }

        public override void Reset()
        {
            m_Url = null;
            FileOptions = null;
            CurrentModel = null;
            NotifyChange();
        }
    }
}
