/*
 * Keeps a name-keyed table of geometric element forms and drives their show, hide, save and close
 * flows, moving each form through the DialogState_e values as its buttons are handled. A
 * most-recent-first list records which forms are on screen, so they can be hidden and re-shown as
 * a group or one can be refocused. Showing a form for editing first takes a numeric permission
 * from a DialogSemaphore, and that permission is given back when the form reports it was hidden or
 * when the edit is abandoned. Whenever a managed form becomes active, its element is reported to
 * the owner through IFormManagerOwner.SetActiveElement. A static helper also strips thousands
 * separators from number text.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using PriveLiaClassLibrary.Interfaces;
using PriveLiaClassLibrary.Source;
using PriveLiaClassLibrary.Properties;
using System.ComponentModel;
using structure;



namespace PriveLiaClassLibrary.Forms
{
    /// <summary>
    /// Handles the tracking and lifecycle of all the geometric 
    /// element forms
    /// </summary>
    public class CFormManager
    {
        #region Private member variables

        /// <summary>
        /// Maps each registered dialog name to its form; RegisterForm and UnRegisterForm are the
        /// only places that add or remove entries.
        /// </summary>
        private Hashtable m_DialogsTable;
        /// <summary>
        /// While true, FormActivated ignores calls, so forms re-shown by ShowDialogs do not change
        /// the active element reported to the owner.
        /// </summary>
        private bool m_bSupressActivatedForm = false;
        private CManagedStructuredElement m_CurrentActiveElement = null;
        private bool m_bReadOnly = false;
        private readonly IFormManagerOwner m_FormManagerOwner = null;
        /// <summary>
        /// Hands out the show-permission IDs used by EditElement; a returned value of 0 is treated
        /// as a refusal and only positive IDs are given back.
        /// </summary>
        private DialogSemaphore m_Semaphore = null;
        /// <summary>
        /// Forms currently meant to be on screen, most recently shown at index 0; NewElement and
        /// EditElement remove an existing entry before inserting, so a form appears at most once.
        /// </summary>
        private ArrayList m_DialogShowOrder = new ArrayList();
        #endregion

        #region Event classes and delegates
        /// <summary>
        /// Event payload carrying the element whose dialog was updated; the element is fixed at
        /// construction and exposed read-only.
        /// </summary>
        public class ElementDlgUpdatedEventArgs : System.EventArgs
        {
            private readonly CManagedStructuredElement m_Element;

            // Constructor
            public ElementDlgUpdatedEventArgs(CManagedStructuredElement Element)
            {
                m_Element = Element;
            }

            // Attribute for accessing element
            public CManagedStructuredElement Element
            {
                get { return m_Element; }
            }
        }

        public delegate void ElementUpdateHandler(object sender, ElementDlgUpdatedEventArgs e);
        #endregion

        /// <summary>
        /// Class constructor
        /// </summary>
        public CFormManager(IFormManagerOwner owner)
        {
            m_FormManagerOwner = owner;
            m_DialogsTable = new Hashtable(10);
            m_Semaphore = new DialogSemaphore();
        }

        /// <summary>
        /// Class destructor
        /// </summary>
        ~CFormManager()
        {
            foreach (object obj in m_DialogsTable)
            {
                CGeometricElementBaseForm form = obj as CGeometricElementBaseForm;
            }
        }

        /// <summary>
        /// Attribute returning current element that is being
        /// shown in a dialog (if any)
        /// </summary>
        public CManagedStructuredElement MyCurrentlyActiveElement
        {
            get { return m_CurrentActiveElement; }
        }

        /// <summary>
        /// Function for getting a previously managed form by sDlgName
        /// </summary>
        public CGeometricElementBaseForm GetForm(string sName)
        {
            return (CGeometricElementBaseForm)m_DialogsTable[sName];
        }

        /// <summary>
        /// Setting the flag pushes it to every registered form, whether visible or not;
        /// CloseBtnClicked skips its unsaved-changes prompt while it is true.
        /// </summary>
        public bool ReadOnly
        {
            set
            {
                m_bReadOnly = value;
                IDictionaryEnumerator iterator = m_DialogsTable.GetEnumerator();
                while (iterator.MoveNext())
                {
                    ((CGeometricElementBaseForm)iterator.Value).ReadOnly = value;
                }
            }
            get
            {
                return m_bReadOnly;
            }
        }


        #region Dialog registration functions

        /// <summary>
        /// Function that ads a dialog to the managed list of dialogs.
        /// </summary>
        public bool RegisterForm(string DialogName, CGeometricElementBaseForm dlg)
        {
            // A null or already used name is rejected with false and the existing entry is kept,
            // which also avoids the exception Hashtable.Add throws on a duplicate key.
            if (DialogName == null || m_DialogsTable.Contains(DialogName))
            {
                return false;
            }

            m_DialogsTable.Add(DialogName, dlg);
            // Gives the form a back-reference so its buttons can call CloseBtnClicked,
            // OKBtnClicked and the other handlers here.
            dlg.MyFormManager = this;
            return true;
        }

        public void CloseBtnClicked(CGeometricElementBaseForm dlg)
        {
            // Only pending edits in a writable manager prompt; Yes saves, No falls through and
            // closes without saving, Cancel leaves the form open.
            if (dlg.DialogState == CGeometricElementBaseForm.DialogState_e.DLG_STATE_CHANGES_IN_DLG && !ReadOnly)
            {
                string MessageText = Resources.strChangesHaveBeenMadeToTheCurrentElement +
                                     Environment.NewLine +
                                     Resources.strDoYouWantToSaveTheseChangesBeforeClosing;

                DialogResult result = MessageBox.Show(dlg, MessageText, Resources.strUnsavedChanges, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    // A true result from ForceControlValidation stops the close, so the form stays
                    // open with its edits.
                    if (dlg.MySectionCtrl.ForceControlValidation(true))
                    {
                        return;
                    }
                    if (!dlg.ApplyElementChanges())
                    {
                        return;
                    }
                }
                else if (result == DialogResult.Cancel)
                {
                    // On Cancel the form is repainted and stays open; its state and the show order
                    // are left unchanged.
                    dlg.Refresh();
                    dlg.UpdateOwner();
                    return;
                }
            }
            // Marked applied even when the user chose No, so a later check for
            // DLG_STATE_CHANGES_IN_DLG does not prompt again for discarded edits.
            dlg.DialogState = CGeometricElementBaseForm.DialogState_e.DLG_STATE_CHANGES_APPLIED;

            // Reports this form's element to the owner before hiding, so the main window is
            // updated with the closing form's element.
            FormActivated(dlg);
            dlg.Hide();
            dlg.UpdateOwner();// clean the screen
            // Dropping the form from the show order keeps ShowDialogs and
            // GiveFocusToTopElementForm from bringing it back.
            int index = -1;
            if ((index = m_DialogShowOrder.IndexOf(dlg)) != -1)
            {
                m_DialogShowOrder.RemoveAt(index);
            }

        }

        /// <summary>
        /// Saves pending edits; if saving fails the form stays visible with its state unchanged,
        /// otherwise it is marked closed, hidden and dropped from the show order.
        /// </summary>
        public void OKBtnClicked(CGeometricElementBaseForm dlg)
        {
            if (dlg.DialogState == CGeometricElementBaseForm.DialogState_e.DLG_STATE_CHANGES_IN_DLG)
            {
                if (!dlg.ApplyElementChanges())
                {
                    dlg.UpdateOwner();// clean the screen
                    return;
                }
            }
            dlg.DialogState = CGeometricElementBaseForm.DialogState_e.DLG_STATE_CLOSED;

            FormActivated(dlg);
            dlg.Hide();
            dlg.UpdateOwner();// clean the screen
            int index = m_DialogShowOrder.IndexOf(dlg);
            if (index != -1)
            {
                m_DialogShowOrder.RemoveAt(index);
            }
        }

        /// <summary>
        /// Like OKBtnClicked but the form stays on screen with state DLG_STATE_OPEN and its place
        /// in the show order is kept.
        /// </summary>
        public void ApplyBtnClicked(CGeometricElementBaseForm dlg)
        {
            if (dlg.DialogState == CGeometricElementBaseForm.DialogState_e.DLG_STATE_CHANGES_IN_DLG)
            {
                if (!dlg.ApplyElementChanges())
                {
                    dlg.UpdateOwner();// clean the screen
                    return;
                }
            }
            dlg.DialogState = CGeometricElementBaseForm.DialogState_e.DLG_STATE_OPEN;

            FormActivated(dlg);
        }

        /// <summary>
        /// Function called when a form manager is handling a dialog and the
        /// main application is about to close (forms managed but not shown).
        /// </summary>
        public void DlgTerminated(CGeometricElementBaseForm dlg)
        {
            // Unlike CloseBtnClicked, this prompt ignores ReadOnly and runs no control validation
            // before applying.
            if (dlg.DialogState == CGeometricElementBaseForm.DialogState_e.DLG_STATE_CHANGES_IN_DLG)
            {
                string MessageText = Resources.strChangesHaveBeenMadeToTheCurrent + dlg.Name.ToLower() + "." + Environment.NewLine + Resources.strDoYouWantToSaveTheseChangesBeforeClosing;
                DialogResult result = MessageBox.Show(dlg, MessageText, Resources.strUnsavedChanges, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    if (!dlg.ApplyElementChanges())
                    {
                        dlg.UpdateOwner();// clean the screen
                        return;
                    }
                }
                else if (result == DialogResult.Cancel)
                {
                    dlg.UpdateOwner();// clean the screen
                    return;
                }
            }
            // DLG_STATE_TERMINATED is only set after the user agreed to save or discard; Cancel or
            // a failed save returns earlier.
            dlg.DialogState = CGeometricElementBaseForm.DialogState_e.DLG_STATE_TERMINATED;
            dlg.Hide();
            dlg.UpdateOwner();// clean the screen
            int index = -1;
            if ((index = m_DialogShowOrder.IndexOf(dlg)) != -1)
            {
                m_DialogShowOrder.RemoveAt(index);
            }

        }

        /// <summary>
        /// Removes the name and clears the form's back-reference; the form is not hidden and any
        /// entry in m_DialogShowOrder remains.
        /// </summary>
        public bool UnRegisterForm(string sDlgName)
        {
            if (sDlgName == null || !m_DialogsTable.Contains(sDlgName))
            {
                return false;
            }
            CGeometricElementBaseForm dlg = (CGeometricElementBaseForm)m_DialogsTable[sDlgName];
            m_DialogsTable.Remove(sDlgName);
            dlg.MyFormManager = null;
            return true;
        }




        #endregion

        #region Form manager  "Form-Element" functions

        /// <summary>
        /// Function that shows a form with an element created from a 
        /// list of geometric points. An element will only be created if
        /// the minimum amount of points have been supllied for that 
        /// element type. If not,the form will not be displayed.
        /// </summary>
        public bool NewElement(string sDlgName, structure.Structure structure, CManagedStructuredElement element, string createinfo)
        {
            // Unknown or null names return false without touching any form; no display permission
            // is requested on this path.
            if (sDlgName == null || !m_DialogsTable.Contains(sDlgName))
            {
                return false;
            }
            CGeometricElementBaseForm dlg = (CGeometricElementBaseForm)m_DialogsTable[sDlgName];


            try
            {

                if (dlg.DialogState == CGeometricElementBaseForm.DialogState_e.DLG_STATE_CHANGES_IN_DLG)
                {
                    // DisplayChangedElementWaring saves or discards the old edits; a false result
                    // (Cancel) leaves the form as it was.
                    if (!DisplayChangedElementWaring(sDlgName))
                    {
                        return false;
                    }
                }

                // When the element cannot be created, the owner window is repainted and the form
                // is not shown.
                if (!dlg.CreateNewElement(element, structure, createinfo))
                {
                    if (dlg.Owner != null)
                    {
                        dlg.Owner.Invalidate();
                    }
                    return false;
                }

                dlg.BringToFront();
                dlg.Show();
                dlg.Focus();

                // A freshly created element counts as applied, so closing it straight away raises
                // no unsaved-changes prompt.
                dlg.DialogState = CGeometricElementBaseForm.DialogState_e.DLG_STATE_CHANGES_APPLIED;
                int index = -1;
                // Moves the form to the front of the show order, adding it if it was not listed.
                if ((index = m_DialogShowOrder.IndexOf(dlg)) == -1)
                {
                    m_DialogShowOrder.Insert(0, dlg);
                }
                else
                {
                    m_DialogShowOrder.RemoveAt(index);
                    m_DialogShowOrder.Insert(0, dlg);
                }
                return true;
            }
            catch (Exception e)
            {
                // Any exception is reported to the user and the form is closed, so the caller only
                // sees false.
                string errormessage = "[CFormManager.CreateNewElement(...)]-> " + e.Message;
                MessageBox.Show(dlg, errormessage, "Exception Caught", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                dlg.Close();
                return false;
            }
        }

        /// <summary>
        /// Function called when the user selects to edit an element.
        /// </summary>
        public bool EditElement(string sDlgName, structure.Structure structure, CManagedStructuredElement element, string createinfo)
        {
            // Stays -1 until a permission is requested; RequestPermissionToDisplay returns 0 when
            // showing is refused.
            int permission = -1;
            if (sDlgName == null || !m_DialogsTable.Contains(sDlgName))
            {
                return false;
            }


            CGeometricElementBaseForm dlg = (CGeometricElementBaseForm)m_DialogsTable[sDlgName];
            permission = RequestPermissionToDisplay(dlg);
            if (permission == 0)
            {
                // The refusal text comes from the form itself through ShowStopText.
                MessageBox.Show(dlg.ShowStopText, Resources.strWarningNoDisplayHeading, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            try
            {
                if (dlg.DialogState == CGeometricElementBaseForm.DialogState_e.DLG_STATE_CHANGES_IN_DLG)
                {
                    if (!DisplayChangedElementWaring(sDlgName))
                    {
                        // The permission is handed back when the user cancels the unsaved-changes
                        // prompt, since the form will not be shown for this edit.
                        m_Semaphore.Relinquish(permission);
                        return false;
                    }
                }

                dlg.EditElement(element, structure, createinfo);
                dlg.DialogState = CGeometricElementBaseForm.DialogState_e.DLG_STATE_CHANGES_APPLIED;

                int index = -1;
                if ((index = m_DialogShowOrder.IndexOf(dlg)) == -1)
                {
                    m_DialogShowOrder.Insert(0, dlg);
                }
                else
                {
                    m_DialogShowOrder.RemoveAt(index);
                    m_DialogShowOrder.Insert(0, dlg);
                }
                dlg.Show();
                dlg.BringToFront();
                return true;
            }
            catch (Exception e)
            {
                // Only a positive ID was actually granted, so only such values are relinquished.
                if (permission > 0)
                {
                    m_Semaphore.Relinquish(permission);
                }
                string errormessage = "[CFormManager.EditElement(...)]-> " + e.Message + Environment.NewLine + e.StackTrace;
                MessageBox.Show(dlg, errormessage, "Exception Caught", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
        }

        /// <summary>
        /// Called with the ID the form holds when it is hidden, so the semaphore can grant the slot
        /// again.
        /// </summary>
        public void FormHidden(int iShowPermissionID)
        {
            m_Semaphore.Relinquish(iShowPermissionID);
        }

        private int RequestPermissionToDisplay(CGeometricElementBaseForm dDlg)
        {
            // A form already on screen reuses the ID it holds instead of taking a second
            // permission.
            if (dDlg.Visible)
            {
                return dDlg.ShowPermissionID;
            }
            else
            {
                // The form's PointsRequired value is what the semaphore decides on; a positive
                // result is stored on the form for the later FormHidden call.
                int permission = m_Semaphore.RequestOpening(dDlg.PointsRequired);
                if (permission > 0)
                {
                    dDlg.ShowPermissionID = permission;
                }
                return permission;
            }
        }

        /// <summary>
        /// Returns true when the caller may replace the form's content, meaning the user chose Yes
        /// or No, and false on Cancel, an unknown name or an exception.
        /// </summary>
        private bool DisplayChangedElementWaring(string sDlgName)
        {
            if (sDlgName == null || !m_DialogsTable.Contains(sDlgName))
            {
                return false;
            }
            CGeometricElementBaseForm dlg = (CGeometricElementBaseForm)m_DialogsTable[sDlgName];
            try
            {
                string MessageText = "An edited element is currently present in the " + sDlgName +
                                     Environment.NewLine + "Do you want to save this element?";

                DialogResult result = MessageBox.Show(dlg, MessageText, "Edited Element Exists", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    // Yes saves through the OK path, which also hides the form and removes it from
                    // the show order.
                    OKBtnClicked((CGeometricElementBaseForm)m_DialogsTable[sDlgName]);
                    return true;
                }
                else if (result == DialogResult.No)
                {
                    // Setting the state to applied first makes CloseBtnClicked skip its own
                    // prompt, so the edits are discarded without a second question.
                    dlg.DialogState = CGeometricElementBaseForm.DialogState_e.DLG_STATE_CHANGES_APPLIED;
                    CloseBtnClicked(dlg);
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                string errorMessage = "[CFormManager.DisplayChangedElementWaring(...)]-> " + e.Message +
                                       Environment.NewLine + e.StackTrace;
                MessageBox.Show(dlg, errorMessage, "Exception Caught", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
        }

        /// <summary>
        /// "Open" means currently visible; a null or unregistered name gives false.
        /// </summary>
        public bool IsFormOpen(string sDlgName)
        {
            if (sDlgName == null || !m_DialogsTable.Contains(sDlgName))
            {
                return false;
            }

            CGeometricElementBaseForm dlg = (CGeometricElementBaseForm)m_DialogsTable[sDlgName];
            return dlg.Visible;
        }
        /// <summary>
        /// Function for showing all the managed (moment/normal force) dialogs which are 
        /// in the state of waiting to be shown
        /// </summary>
        public void ShowDialogs()
        {
            m_bSupressActivatedForm = true;

            // Walks from the oldest entry to index 0, so the most recently shown form is shown
            // last and ends up on top.
            for (int i = (m_DialogShowOrder.Count - 1); i >= 0; i--)
            {
                CGeometricElementBaseForm dlg = (CGeometricElementBaseForm)m_DialogShowOrder[i];
                dlg.Show();
                dlg.BringToFront();
                dlg.Focus();
            }

            m_bSupressActivatedForm = false;
        }

        /// <summary>
        /// Function for hiding all the managed (moment/normal force) dialogs.
        /// </summary>
        public void HideDialogs()
        {
            // Hides every listed form but keeps the list, so ShowDialogs can later restore the
            // same set in the same stacking order.
            IEnumerator iterator = m_DialogShowOrder.GetEnumerator();
            while (iterator.MoveNext())
            {
                ((CGeometricElementBaseForm)iterator.Current).Hide();
            }
        }

        /// <summary>
        /// Applies to every registered form, including hidden ones and ones not in the show order.
        /// </summary>
        public void SetOwnerOfElementForms(Form pParentForm)
        {
            IDictionaryEnumerator iterator = m_DialogsTable.GetEnumerator();
            while (iterator.MoveNext())
            {
                ((CGeometricElementBaseForm)iterator.Value).Owner = pParentForm;
            }
        }

        /// <summary>
        /// Function that is called whenever one of the dialogs that are 
        /// handled by the form manager has been activated. The call is used
        /// for handling switching between current selected types in the
        /// main application window.  
        /// </summary>
        /// <param name="dlg">the calling (activated) dialog</param>
        public void FormActivated(CGeometricElementBaseForm dlg)
        {
            // Null forms and calls made during ShowDialogs are ignored; otherwise the form's
            // element becomes the current one and is passed to the owner with the form's
            // NewElement flag.
            if (dlg != null && !m_bSupressActivatedForm)
            {
                m_CurrentActiveElement = dlg.GeometricElement;
                if (m_FormManagerOwner != null)
                {
                    m_FormManagerOwner.SetActiveElement(MyCurrentlyActiveElement, dlg.NewElement);
                }
            }
        }

        /// <summary>
        /// Function that can be used to put focus on the 
        /// form that was shown most recently. 
        /// </summary>
        public void GiveFocusToTopElementForm()
        {
            // Index 0 holds the most recently shown form; with an empty list nothing happens.
            if (m_DialogShowOrder.Count > 0)
            {
                CGeometricElementBaseForm dlg = (CGeometricElementBaseForm)m_DialogShowOrder[0];
                dlg.Show();
                dlg.BringToFront();
                dlg.Focus();
                dlg.Select();
            }
        }
        #endregion
        #region Static methods
        /// <summary>
        /// Scans right to left and keeps only the rightmost ',' or '.', treated as the decimal
        /// mark, dropping every earlier one; for example "1,234.56" becomes "1234.56" and
        /// "1.234.567" becomes "1234.567". A string with one separator is returned unchanged, and a
        /// null input throws on the Length access.
        /// </summary>
        public static string RemoveThousandsSeparator(string sInput)
        {
            StringBuilder sOutput = new StringBuilder();
            bool bFirstOccurrenceRemoved = false;
            for (int i = sInput.Length - 1; i >= 0; i--)
            {
                char c = sInput[i];
                if (c == ',' || c == '.')
                {
                    if (bFirstOccurrenceRemoved)
                    {
                        continue;
                    }
                    else
                    {
                        bFirstOccurrenceRemoved = true;
                    }
                }
                // Inserting at position 0 while scanning backwards rebuilds the kept characters in
                // their original order.
                sOutput.Insert(0, c);
            }
            return sOutput.ToString();
        }

        #endregion
    }
}
