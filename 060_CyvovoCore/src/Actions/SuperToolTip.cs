/*
 * Holds the title, description, image and help id of an extended tooltip; the setters are private,
 * so the values are fixed at construction. The shorter constructors chain to the full one with a
 * null image and an empty help id.
 */
using System.Drawing;
using System.Reflection;
namespace Cyvovo.Core.Actions
{
    public class SuperToolTip
    {
        #region Properties
        public Image Image { get; private set; }

        public string Title { get; private set; }

        public string Description { get; private set; }

        public string HelpId { get; private set; }
        #endregion

        #region Creators
        public SuperToolTip(string title, string description, Image image, string helpId)
        {
            Title = title;
            Description = description;
            Image = image;
            HelpId = helpId;
        }

        public SuperToolTip(string title, string description, Image image)
            : this(title, description, image, string.Empty)
        {
        }

        public SuperToolTip(string title, string description)
            : this(title, description, null, string.Empty)
        {
        }
        #endregion

        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
