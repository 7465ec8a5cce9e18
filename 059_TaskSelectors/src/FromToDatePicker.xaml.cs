using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using TaskSelectors.Utils;

namespace TaskSelectors
{
    /// <summary>
    /// UserControl for selecting two dates: a from date and a to date
    /// </summary>
    public partial class FromToDatePicker : UserControl
    {
        #region Constructors
        public FromToDatePicker()
        {
            InitializeComponent();
        }
        #endregion

        #region Internal methods
        // This sets the model-object that the date controls are bound to
        internal void SetFromToDate(FromToDateModelObject fromToDate)
        {
            // The child pickers bind FromDate and ToDate two-way against this context, so the
            // object given must expose both.
            this.DataContext = fromToDate;
        }
        #endregion
    }
}
