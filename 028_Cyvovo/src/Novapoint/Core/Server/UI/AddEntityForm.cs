using System.ComponentModel;

using Cyvovo.Core.Configuration;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// The designer needs the parameterless constructor; the help topic id comes from the form's
    /// type name.
    /// </summary>
    class AddEntityForm : BaseEntityForm, IContextHelp
    {
        /// <summary>
        /// Default constructor, needed to use WindowsForms designer
        /// </summary>
        public AddEntityForm()
        {
        }

        #region IContextHelp Members

        /// <summary>
        /// Id (= topic name) for the form.
        /// </summary>
        public string ContextHelpID
        {
            get
            {
                return this.GetType().FullName;
            }
        }

        #endregion

        /// <summary>
        /// Called when the user clicks on the "What's this?" button on the title bar of the form.
        /// </summary>
        protected override void OnHelpButtonClicked(CancelEventArgs e)
        {
            // Cancelling first keeps the "What's this?" pointer mode from starting, so this form's
            // help topic opens directly instead.
            e.Cancel = true;
            base.OnHelpButtonClicked( e );
            HelpUtility.ProcessHelpRequest( this );
        }
    }
}
