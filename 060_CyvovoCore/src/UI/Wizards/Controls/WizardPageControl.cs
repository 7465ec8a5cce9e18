using System;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Templates;

namespace Cyvovo.Core.UI.Wizards.Controls
{
    /// <summary>
    /// Base of the pages of a template's wizard. The wizard form tells a page when it is shown
    /// (<see cref="PageOpening"/>) and left (<see cref="PageClosing"/>), and moves on only while
    /// <see cref="IsValid"/> holds. A page finds the data it edits among the data of the template's
    /// containers (<see cref="FindObjectOfType"/>).
    /// </summary>
    public class WizardPageControl : UserControl
    {
        /// <summary>
        /// The data containers of the template the wizard is run for; set by the wizard form.
        /// </summary>
        public DataContainerCollection DataContainers { get; set; }

        /// <summary>
        /// What the page is about, shown above it by the wizard form.
        /// </summary>
        public string SummaryText { get; set; }

        /// <summary>
        /// Called when the page is about to be shown.
        /// </summary>
        public virtual void PageOpening()
        {
        }

        /// <summary>
        /// Called when the page is left (to another page or at the end); the page stores what was
        /// entered.
        /// </summary>
        public virtual void PageClosing()
        {
        }

        /// <summary>
        /// Whether what is entered on the page lets the wizard go on.
        /// </summary>
        public virtual bool IsValid()
        {
            return true;
        }

        /// <summary>
        /// The first data of the template's containers that is of the given type; null for none.
        /// </summary>
        public object FindObjectOfType(Type type)
        {
            return DataContainers?.Select(c => c.Data).FirstOrDefault(data => data != null && type.IsInstanceOfType(data));
        }
    }
}
