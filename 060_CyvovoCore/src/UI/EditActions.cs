using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using log4net;
using ActionMethodAttribute = Cyvovo.Core.Actions.ActionMethodAttribute;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Actions for handling generic edit commands
    /// </summary>
    public static class EditActions
    {
        #region Class AI19523  - Undo

        /// <summary>This action performs an undo on the focused text box.</summary>
        [ActionMethod(AllowedToRunMethodName = "CanUndo")]
        public static void Undo()
        {
            // Find the textbox for the focused control
            TextBoxBase textBox;
            // The order of checks is text box first, then an IUndoSupport from the active control
            // or the application default, then a raw EM_UNDO to the focused window.
            if (FindFocusedTextBox(out textBox))
            {
                // It's a text box, do the undo on that text box
                if (textBox.CanUndo)
                {
                    textBox.Undo();
                }
            }
            else
            {
                // Find an undo support given the focused control
                IUndoSupport undoSupport;
                // FindUndoSupport falls back to ApplicationBase.Instance.DefaultUndoSupport, so
                // the Windows message path runs only when that default is null.
                if (FindUndoSupport(out undoSupport))
                {
                    // If it can undo, undo. We always have a default undo support so we must always be able to undo 
                    if (undoSupport.CanUndo())
                    {
                        undoSupport.Undo();
                    }
                }
                else
                {
                    // No default...undo is not supported, but if the focused controlis a buddy ctrl for readonly textbox then CanUndo() will return true
                    if (SendMessageToFocusedWin(WinAPI.EM_CANUNDO) != 0)
                    {
                        SendMessageToFocusedWin(WinAPI.EM_UNDO);
                    }
                }
            }

        }

        /// <summary>Checks whether it is possible to undo. The results of this is used to dynmaically
        /// enable/disable the undo button in the toolbar and/or undo command in a menu.</summary>
        public static bool CanUndo()
        {
            bool canUndo = false;

            // Find the textbox for the focused control
            TextBoxBase textBox;
            if (FindFocusedTextBox(out textBox))
            {
                // Ok, can the text box do an undo?
                canUndo = textBox.CanUndo;
            }
            else
            {
                // Find an undo support given the focused control
                IUndoSupport undoSupport;
                if (FindUndoSupport(out undoSupport))
                {
                    canUndo = undoSupport.CanUndo();
                }
                else
                {
                    // No default...undo is not supported, but if the focused controlis a buddy ctrl for readonly textbox then CanUndo() will return true
                    canUndo = (SendMessageToFocusedWin(WinAPI.EM_CANUNDO) != 0);
                }
            }

            return canUndo;
        }

        #endregion

        #region Class AI19876 - Redo

        /// <summary>This action performs a redo on the focused text box if it is a richtextbox</summary>
        [ActionMethod(AllowedToRunMethodName = "CanRedo")]
        public static void Redo()
        {
            // Find the textbox for the focused control
            TextBoxBase textBox;
            // Only a RichTextBox has CanRedo and Redo; a plain text box goes on to the undo
            // support and message fallbacks instead.
            if (FindFocusedTextBox(out textBox) && textBox is RichTextBox)
            {
                RichTextBox richTextBox = (RichTextBox)textBox;

                // It's a rich text box, do the redo on that text box
                if (richTextBox.CanRedo)
                {
                    richTextBox.Redo();
                }
            }
            else
            {
                // Find an undo support given the focused control
                IUndoSupport undoSupport;
                // Redo is part of the UndoManager
                if (FindUndoSupport(out undoSupport))
                {
                    // If it can redo, redo
                    if (undoSupport.CanRedo())
                    {
                        undoSupport.Redo();
                    }
                }
                else
                {
                    // No default...undo is not supported, but if the focused controlis a buddy ctrl for readonly textbox then CanRedo() will return true
                    if (SendMessageToFocusedWin(WinAPI.EM_CANREDO) != 0)
                    {
                        SendMessageToFocusedWin(WinAPI.EM_REDO);
                    }
                }
            }

        }

        /// <summary>Checks whether it is possible to Redo. The results of this is used to dynmaically
        /// enable/disable the redo button in the toolbar and/or redo command in a menu.</summary>
        public static bool CanRedo()
        {
            bool canRedo = false;

            IUndoSupport undoSupport;
            // Find the textbox for the focused control
            TextBoxBase textBox;
            // This must mirror the branch order in Redo so the button state matches what Redo
            // would do.
            if (FindFocusedTextBox(out textBox) && textBox is RichTextBox)
            {
                // It's a rich text box, check on that text box
                canRedo = ((RichTextBox)textBox).CanRedo;
            }
            // Redo is part of the UndoManager
            else if (FindUndoSupport(out undoSupport))
            {
                // Ok, can the undo manager do a redo?
                canRedo = undoSupport.CanRedo();
            }
            else
            {
                // No default...undo is not supported, but if the focused controlis a buddy ctrl for readonly textbox then CanRedo() will return true
                canRedo = (SendMessageToFocusedWin(WinAPI.EM_CANREDO) != 0);
            }

            return canRedo;
        }

        #endregion

        #region Class AI19652 - Cut

        /// <summary>This action performs a cut on the focused text box.</summary>
        [ActionMethod(AllowedToRunMethodName = "CanCut")]
        public static void Cut()
        {
            // Find the textbox for the focused control
            TextBoxBase textBox;
            if (FindFocusedTextBox(out textBox))
            {
                // It's a text box, do the cut on that text box
                if (textBox.SelectionLength > 0)
                {
                    textBox.Cut();
                }
            }
            else
            {
                // Find an support given the focused control
                IClipboardSupport clipboardSupport;
                if (FindClipboardSupport(out clipboardSupport))
                {
                    if (clipboardSupport.CanCut())
                    {
                        clipboardSupport.Cut();
                    }
                }
                else
                {
                    // With no clipboard support, WM_CUT goes to the focused native window; if no
                    // window has focus nothing is sent.
                    SendMessageToFocusedWin(WinAPI.WM_CUT);
                }
            }
        }

        /// <summary>Checks whether it is possible to cut (there is a selection). 
        /// The results of this is used to dynmaically enable/disable the cut button in the toolbar 
        /// and/or cut command in a menu.</summary>
        public static bool CanCut()
        {
            bool canCut = false;

            TextBoxBase textBox;
            // Find the textbox for the focused control
            if (FindFocusedTextBox(out textBox))
            {
                // Ok, is there a current selection we can cut?
                canCut = textBox.SelectionLength > 0 && !textBox.ReadOnly;
            }
            else
            {
                // Find an clipboard support given the focused control
                IClipboardSupport clipboardSupport;
                if (FindClipboardSupport(out clipboardSupport))
                {
                    // Ok, can it do a cut?
                    canCut = clipboardSupport.CanCut();
                }
            }

            return canCut;
        }

        #endregion

        #region Class AI19654 - Copy

        /// <summary>This action performs a copy on the focused text box.</summary>
        [ActionMethod(AllowedToRunMethodName = "CanCopy")]
        public static void Copy()
        {
            // Find the textbox for the focused control
            TextBoxBase textBox;
            if (FindFocusedTextBox(out textBox))
            {
                // It's a text box, do the copy on that text box
                textBox.Copy();
            }
            else
            {
                // Find an support given the focused control
                IClipboardSupport clipboardSupport;
                if (FindClipboardSupport(out clipboardSupport))
                {
                    if (clipboardSupport.CanCopy())
                    {
                        clipboardSupport.Copy();
                    }
                }
                else
                {
                    // WM_COPY is sent without any check; the window decides whether anything is
                    // copied.
                    SendMessageToFocusedWin(WinAPI.WM_COPY);
                }
            }
        }

        /// <summary>Checks whether it is possible to copy (there is a selection).
        /// The results of this is used to dynmaically enable/disable the copy button in the toolbar
        /// and/or copy command in a menu.</summary>
        public static bool CanCopy()
        {
            bool canCopy = false;

            // Find the textbox for the focused control
            TextBoxBase textBox;
            if (FindFocusedTextBox(out textBox))
            {
                // Ok, can the text box do a copy?
                canCopy = textBox.SelectionLength > 0;
            }
            else
            {
                // Find an clipboard support given the focused control
                IClipboardSupport clipboardSupport;
                if (FindClipboardSupport(out clipboardSupport))
                {
                    // Ok, can it do a copy?
                    canCopy = clipboardSupport.CanCopy();
                }
            }

            return canCopy;
        }

        #endregion

        #region Class AI19653 - Paste

        /// <summary>This action performs a paste on the focused text box.</summary>
        [ActionMethod(AllowedToRunMethodName = "CanPaste")]
        public static void Paste()
        {
            // Find the textbox for the focused control
            TextBoxBase textBox;
            if (FindFocusedTextBox(out textBox))
            {
                // It's a text box, do the paste on that text box
                textBox.Paste();
            }
            else
            {
                // Find an support given the focused control
                IClipboardSupport clipboardSupport;
                if (FindClipboardSupport(out clipboardSupport))
                {
                    if (clipboardSupport.CanPaste())
                    {
                        clipboardSupport.Paste();
                    }
                }
                else
                {
                    SendMessageToFocusedWin(WinAPI.WM_PASTE);
                }
            }
        }

        /// <summary>Checks whether it is possible to paste (the clipboard contains text).
        /// The results of this is used to dynmaically enable/disable the paste button in the toolbar
        /// and/or paste command in a menu.</summary>
        public static bool CanPaste()
        {
            TextBoxBase textBox;

            bool canPaste = false;

            // Find the textbox for the focused control
            if (FindFocusedTextBox(out textBox))
            {
                // The clipboard can only be read from a single-threaded apartment, so the check
                // runs on a new STA thread that the caller blocks on with Join.
                System.Threading.Thread t =
                    new System.Threading.Thread(() =>
                    {
                        try
                        {
                            bool containsText = System.Windows.Forms.Clipboard.ContainsText();
                            // A non-short-circuit AND is used, so both values are always
                            // evaluated; the result is false for a read-only box even when the
                            // clipboard holds text.
                            canPaste = (!textBox.ReadOnly) & containsText;
                        }
                        catch (System.Runtime.InteropServices.ExternalException ex)
                        {
                            m_Log.WarnFormat("CanPaste failed in an ExternalException - {0}", ex.Message);

                        }
                        catch (System.Threading.ThreadStateException ex)
                        {
                            m_Log.WarnFormat("CanPaste failed in an ThreadStateException - {0}", ex.Message);

                        }
                    });

                t.SetApartmentState(System.Threading.ApartmentState.STA);
                t.Start();
                // Join makes canPaste, which the lambda writes, final before it is returned;
                // removing it would return before the clipboard was read.
                t.Join();
            }
            else
            {
                // Find an support given the focused control
                IClipboardSupport clipboardSupport;
                if (FindClipboardSupport(out clipboardSupport))
                {
                    canPaste = clipboardSupport.CanPaste();
                }
            }

            return canPaste;
        }

        #endregion

        #region Class AI19655 - Delete

        /// <summary>This action performs a delete on the focused control</summary>
        [ActionMethod(AllowedToRunMethodName = "CanDelete")]
        public static void Delete()
        {
            // Find the textbox for the focused control
            TextBoxBase textBox;
            if (FindFocusedTextBox(out textBox))
            {
                // It's a text box, delete the selection in that text box
                textBox.SelectedText = "";
            }
            else
            {
                // Find an support given the focused control
                IDeleteSupport deleteSupport;
                if (FindDeleteSupport(out deleteSupport))
                {
                    if (deleteSupport.CanDelete())
                    {
                        deleteSupport.Delete();
                    }
                }
                else
                {
                    // EM_CLEAR is sent only when neither a delete support nor the default delete
                    // support exists.
                    SendMessageToFocusedWin(WinAPI.EM_CLEAR);
                }
            }
        }

        /// <summary>Checks whether it is possible to delete
        /// The results of this is used to dynmaically enable/disable the delete button in the toolbar
        /// and/or delete command in a menu.</summary>
        public static bool CanDelete()
        {
            bool canDelete = false;

            // Find the textbox for the focused control
            TextBoxBase textBox;
            if (FindFocusedTextBox(out textBox))
            {
                // Ok, is there a current selection we can delete? (We don't check the
                // entire text box since that would delete the whole text).
                canDelete = (textBox.SelectionLength > 0) && !textBox.ReadOnly;
            }
            else
            {
                // Find an support given the focused control
                IDeleteSupport deleteSupport;
                if (FindDeleteSupport(out deleteSupport))
                {
                    // Ok, can it do a delete?
                    canDelete = deleteSupport.CanDelete();
                }
                else
                {
                    // Check if anything is focused so the delete button can be enabled.
                    canDelete = GetFocusedWindow() != System.IntPtr.Zero;
                }
            }

            return canDelete;
        }

        #endregion

        #region Class AI19656 - Select all

        /// <summary>This action selects all in the focused control.</summary>
        [ActionMethod(AllowedToRunMethodName = "CanSelectAll")]
        public static void SelectAll()
        {
            // Find the textbox for the focused control
            TextBoxBase textBox;
            if (FindFocusedTextBox(out textBox))
            {
                // It's a text box, do the select all on that text box
                textBox.SelectAll();
            }
            else
            {
                // Unlike the other commands, select all has no default support and no Windows
                // message fallback.
                ISelectAllSupport selectAllSupport;
                // Find an support given the focused control
                if (FindSelectAllSupport(out selectAllSupport))
                {
                    if (selectAllSupport.CanSelectAll())
                    {
                        selectAllSupport.SelectAll();
                    }
                }
            }
        }

        /// <summary>Checks whether it is possible to select all. This would
        /// always be the case unless it's a text box with an empty text.</summary>
        public static bool CanSelectAll()
        {
            bool canSelectAll = false;

            // Find the textbox for the focused control
            TextBoxBase textBox;
            if (FindFocusedTextBox(out textBox))
            {
                // Ok, can the text box do a select all? (OK, we must be 
                // satisfied that it can select all if there is any text to 
                // select)
                canSelectAll = textBox.TextLength > 0;
            }
            else
            {
                // Find a select all support given the focused control
                ISelectAllSupport selectAllSupport;
                if (FindSelectAllSupport(out selectAllSupport))
                {
                    // Ok, can it do a select all?
                    canSelectAll = selectAllSupport.CanSelectAll();
                }
            }

            return canSelectAll;
        }

        #endregion

        #region Class AI19962 - Select item

        /// <summary>This action selects a specific item. Normally the name of the
        /// item is passed, but if the item has no name the passed in value will be an integer index.</summary>
        [ActionMethod(AllowedToRunMethodName = "CanSelectItem")]
        public static void SelectItem(object target)
        {
            ISelectItemSupport selectItemSupport;
            if (FindSelectItemSupport(out selectItemSupport))
            {
                selectItemSupport.SelectItem(target);
            }
        }

        /// <summary>Checks whether it is possible to select an item.</summary>
        public static bool CanSelectItem(object target)
        {
            ISelectItemSupport selectItemSupport;
            // Short-circuit: CanSelectItem is asked only when a support, possibly the default one,
            // was found.
            return (FindSelectItemSupport(out selectItemSupport) && selectItemSupport.CanSelectItem(target));
        }

        #endregion

        #region Class AI19731 - Show find dialog

        /// <summary>This action shows the find dialog.</summary>
        [ActionMethod(AllowedToRunMethodName = "CanShowFindDialog")]
        public static void ShowFindDialog()
        {
            IFindSupport findSupport;
            if (FindFindSupport(out findSupport))
            {
                if (findSupport.CanShowFindDialog())
                {
                    findSupport.ShowFindDialog();
                }
            }
        }

        /// <summary>Checks whether it is possible to show the find dialog.</summary>
        public static bool CanShowFindDialog()
        {
            bool canShowFindDialog = false;

            IFindSupport findSupport;
            if (FindFindSupport(out findSupport))
            {
                canShowFindDialog = findSupport.CanShowFindDialog();
            }

            return canShowFindDialog;
        }

        #endregion

        #region Class WinAPI
        /// <summary>
        /// Holds some declaraations and constants used to call SendMessage in windows API.
        /// </summary>
        public static class WinAPI
        {
            /// <summary> Cut message for the SendMessage windows API.</summary>
            public const int WM_CUT = 0x0300; // 768
            /// <summary> Copy message for the SendMessage windows API.</summary>
            public const int WM_COPY = 0x0301; // 769
            /// <summary> Paste message for the SendMessage windows API.</summary>
            public const int WM_PASTE = 0x0302; // 770
            /// <summary> Undo message for the SendMessage windows API.</summary>
            public const int WM_UNDO = 0x0304; // 772
            /// <summary> First user defined message for the SendMessage windows API.</summary>
            public const int WM_USER = 0x400; // 1024
            /// <summary> Cut message for the SendMessage windows API.</summary>
            public const int EM_CUT = 0x0300; // 768
            /// <summary> Copy message for the SendMessage windows API.</summary>
            public const int EM_COPY = 0x0301; // 769
            /// <summary> Paste message for the SendMessage windows API.</summary>
            public const int EM_PASTE = 0x0302; // 770
            /// <summary> Clear message for the SendMessage windows API.</summary>
            public const int EM_CLEAR = 0x0303; // 771
            /// <summary> Undo message for the SendMessage windows API.</summary>
            public const int EM_UNDO = 0x0304; // 772
            /// <summary> Can undo message for the SendMessage windows API.</summary>
            public const int EM_CANUNDO = 0x00C6; // 198
            /// <summary> Can paste message for the SendMessage windows API.</summary>
            public const int EM_CANPASTE = 0x0432; // 1074
            /// <summary> Can redo message for the SendMessage windows API.</summary> 
            public const int EM_CANREDO = 0x04F6; //1270    
            /// <summary> Redo message for the SendMessage windows API.</summary> 
            public const int EM_REDO = 0x04F6; //1270
            /// <summary> Get text length message for the SendMessage windows API.</summary>
            public const int EM_GETTEXTLENGTHEX = (0x400 + 95); // 1119

            /// <summary>
            /// SendMessage is declared here with int parameters and an int result, and all callers
            /// pass 0 for wParam and lParam.
            /// </summary>
            [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "SendMessage")]
            public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

            /// <summary>
            /// GetFocus returns the focused window of the calling thread's message queue, or zero
            /// when none has focus.
            /// </summary>
            [DllImport("user32.dll")]
            public static extern IntPtr GetFocus();
        }


        #endregion

        /// <summary> Log4net instance. </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region Support methods

        /// <summary>Sends the given message to the focused window.</summary>
        /// <param name="messageId">The message id</param>
        /// <returns>The return value from the message</returns>
        private static int SendMessageToFocusedWin(int messageId)
        {
            IntPtr hWnd = GetFocusedWindow();
            // With no focused window the helper returns 0, which the callers read as "cannot" or
            // as no result.
            if (IntPtr.Zero != hWnd)
            {
                return WinAPI.SendMessage(hWnd, messageId, 0, 0);
            }
            return 0;
        }

        /// <summary>The focused window; zero where the Windows user32 library is not there (under Mono),
        /// so that the edit commands then find no focused window.</summary>
        private static IntPtr GetFocusedWindow()
        {
            try
            {
                return WinAPI.GetFocus();
            }
            catch (TypeLoadException)
            {
                return IntPtr.Zero;
            }
        }

        /// <summary>Helper method to get the focused control from the UI manager and attempt to cast
        /// to a text box</summary>
        /// <param name="textBox">Out parameter - the text box instance</param>
        /// <returns>True if it was possible to cast to a text box, otherwise not (then textBox is null)</returns>
        private static bool FindFocusedTextBox(out TextBoxBase textBox)
        {
            // The as-cast yields null for any control that is not a TextBoxBase, which sends
            // callers to their fallbacks.
            textBox = UiManager.GetFocusedControl() as TextBoxBase;
            return textBox != null;
        }

        /// <summary>Helper method to get the an IEditSupport instance from the UI manager.</summary>
        /// <param name="editSupport">Out parameter - the instance</param>
        /// <returns>True if it was possible to find an IEditSupport, otherwise not</returns>
        private static bool FindEditSupport(out IEditSupport editSupport)
        {
            // See if the active control has the right interfaces
            editSupport = ApplicationBase.Instance.UI.FindActiveControlWithInterface(typeof(IEditSupport)) as IEditSupport;

            return editSupport != null;
        }

        /// <summary>Helper method to set the the default or a specific IUndoSupport instance from the UI manager.</summary>
        /// <param name="undoSupport">Out parameter - the instance</param>
        /// <returns>True if it was possible to find an IUndoSupport, otherwise not</returns>
        private static bool FindUndoSupport(out IUndoSupport undoSupport)
        {
            // See if the active control has the right interfaces
            undoSupport = ApplicationBase.Instance.UI.FindActiveControlWithInterface(typeof(IUndoSupport)) as IUndoSupport;

            // If no undo support was found use the default undo support 
            if (undoSupport == null) undoSupport = ApplicationBase.Instance.DefaultUndoSupport;

            return undoSupport != null;
        }

        /// <summary>Helper method to get a specific ISelectAllSupport instance from the UI manager.</summary>
        /// <param name="selectAllSupport">Out parameter - the instance</param>
        /// <returns>True if it was possible to find an ISelectAllSupport, otherwise not</returns>
        private static bool FindSelectAllSupport(out ISelectAllSupport selectAllSupport)
        {
            // See if the active control has the right interfaces
            selectAllSupport = ApplicationBase.Instance.UI.FindActiveControlWithInterface(typeof(ISelectAllSupport)) as ISelectAllSupport;

            return selectAllSupport != null;
        }

        /// <summary>Helper method to set the the default or a specific ISelectItemSupport instance from the UI manager.</summary>
        /// <param name="selectItemSupport">Out parameter - the instance</param>
        /// <returns>True if it was possible to find an ISelectItemSupport, otherwise not</returns>
        private static bool FindSelectItemSupport(out ISelectItemSupport selectItemSupport)
        {
            // See if the active control has the right interfaces
            selectItemSupport = ApplicationBase.Instance.UI.FindActiveControlWithInterface(typeof(ISelectItemSupport)) as ISelectItemSupport;
            // If no selection support was found use the default select item support 
            if (selectItemSupport == null) selectItemSupport = ApplicationBase.Instance.DefaultSelectItemSupport;
            return selectItemSupport != null;
        }

        /// <summary>Helper method to set the the default or a specific IDeleteSupport instance from the UI manager.</summary>
        /// <param name="deleteSupport">Out parameter - the instance</param>
        /// <returns>True if it was possible to find an IDeleteSupport, otherwise not</returns>
        private static bool FindDeleteSupport(out IDeleteSupport deleteSupport)
        {
            // See if the active control has the right interfaces
            deleteSupport = ApplicationBase.Instance.UI.FindActiveControlWithInterface(typeof(IDeleteSupport)) as IDeleteSupport;

            // Check if a delete support was found - otherwise use the default delete support 
            if (deleteSupport == null) deleteSupport = ApplicationBase.Instance.DefaultDeleteSupport;

            return deleteSupport != null;
        }

        /// <summary>Helper method to get a specific IFindSupport instance from the UI manager.</summary>
        /// <param name="findSupport">Out parameter - the instance</param>
        /// <returns>True if it was possible to find an IFindSupport, otherwise not</returns>
        private static bool FindFindSupport(out IFindSupport findSupport)
        {
            // See if the active control has the right interfaces
            findSupport = ApplicationBase.Instance.UI.FindActiveControlWithInterface(typeof(IFindSupport)) as IFindSupport;

            return findSupport != null;
        }

        /// <summary>
        /// Clipboard support has no default, so a false return leads Cut, Copy and Paste to the
        /// Windows message fallback.
        /// </summary>
        private static bool FindClipboardSupport(out IClipboardSupport clipboardSupport)
        {
            // See if the active control has the right interfaces
            clipboardSupport = ApplicationBase.Instance.UI.FindActiveControlWithInterface(typeof(IClipboardSupport)) as IClipboardSupport;

            return clipboardSupport != null;
        }

        #endregion
    }
}
