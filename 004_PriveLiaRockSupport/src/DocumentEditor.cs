/*
 * A modal editor: it finds the registration through the DocumentList being edited, lets the user
 * pick several files at once, copies each into the registration's document folder and adds it to
 * the registration's wrapper. The value passed in is handed back unchanged on every path, so the
 * grid sees no new value; the change lands on the registration itself.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;

namespace PriveLia.RockSupport
{
    /// <summary>
    /// Adds documents to a document registration from its list's "new document" row: the files
    /// chosen are copied into the registration's document folder and registered there by name.
    /// </summary>
    public class DocumentEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            DocumentList list = context == null ? null : context.Instance as DocumentList;
            DocumentRegistration owner = list == null ? null : list.owner as DocumentRegistration;
            // If the grid's instance is not a DocumentList, or its owner is not a
            // DocumentRegistration, nothing is opened.
            if (owner == null)
                return value;
            using (OpenFileDialog dialog = new OpenFileDialog { Multiselect = true })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return value;
                string folder = owner.DocumentFolder;
                // CreateDirectory does nothing when the folder exists, so the copy below always
                // has a target folder.
                Directory.CreateDirectory(folder);
                foreach (string file in dialog.FileNames)
                {
                    string name = Path.GetFileName(file);
                    // Overwrite is on, so a chosen file with the same name as one already there
                    // replaces it.
                    File.Copy(file, Path.Combine(folder, name), true);
                    owner.Wrapper.AddDocument(name, "", "", 0);
                }
            }
            return value;
        }
    }
}
