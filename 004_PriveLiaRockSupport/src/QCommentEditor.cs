/*
 * Lets a property grid edit a Q value comment string in a drop-down QValueComment control, closing
 * the drop-down when that control is clicked.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace PriveLia.RockSupport
{
    public class QCommentEditor : UITypeEditor
    {
        #region Implementation
        /// <summary>
        /// Set only while the drop-down in EditValue is open, so that p_Click can close it.
        /// </summary>
        private IWindowsFormsEditorService edSvc;
        
        public QCommentEditor()
        {
            
        }


        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {                        
            return UITypeEditorEditStyle.DropDown;
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return false;
        }

        public override object EditValue(ITypeDescriptorContext context, 
                                         System.IServiceProvider provider, 
                                         object value)
        {
            // DropDownControl blocks until the drop-down closes, and the value read after it is
            // what the control holds at that point. A value that is not a string throws at the
            // cast, and without the service the edit returns an empty string.
            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            if (edSvc != null)
            {
                QValueComment qValueComment = new QValueComment();                                
                int iMinWidth = qValueComment.MinimumWidth;
                qValueComment.Value = (string)value;
                qValueComment.Click += new EventHandler(p_Click);
                qValueComment.Width = qValueComment.MinimumWidth + 50;
                edSvc.DropDownControl(qValueComment);

                edSvc = null;

                return qValueComment.Value;
            }

            return "";
        }



        private void p_Click(object sender, EventArgs e)
        {
            if (edSvc != null)
            {
                edSvc.CloseDropDown();
            }
        }

        private void p_DoQuit(object sender, EventArgs e)
        {
            if (edSvc != null)
            {
                edSvc.CloseDropDown();                
            }
        }
        #endregion
    }
}
