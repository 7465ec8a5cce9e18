/*
 * Builds a pick list of process templates from XML files in up to three folders and hands the
 * chosen file's path to a ProcessTemplateHelper created for the task folder given to the
 * constructor. On load, LoadProcessTemplates gathers the file paths and LoadTemplate reads each
 * one, adding a TemplateItem for each file whose first element can be read. Pressing Enter,
 * clicking Insert or double-clicking an entry all end in InsertButton_Click, which passes the
 * selected file to the helper before the dialog closes with OK.
 */
namespace Cyvovo.Novapoint.Forms
{
   using System;
   using System.Collections.Generic;
   using System.ComponentModel;
   using System.Diagnostics;
   using System.IO;
   using System.Linq;
   using System.Windows.Forms;
   using System.Xml;
   using Cyvovo.Core.Application;
   using Cyvovo.Core.Configuration;
   using Cyvovo.Core.UI;
   using Cyvovo.Novapoint.Core;
   using log4net;
   using Cyvovo.Novapoint.Properties;

   /// <summary>
   /// One list entry. The ListBox shows it through ToString and keeps the object itself, so the
   /// file path travels with the selection.
   /// </summary>
   internal class TemplateItem
   {
      public TemplateItem( string name, string desc, string filename )
      {
         this.Name = name;
         this.Description = desc;
         this.FileName = filename;
      }

      /// <summary>
      /// A missing name or description attribute arrives as null and formats as empty text, e.g.
      /// "Road - " for a template without a description.
      /// </summary>
      public override string ToString()
      {
         return string.Format("{0} - {1}", this.Name, this.Description);
      }

      public string Name { get; set; }
      public string Description { get; set; }
      public string FileName { get; set; }
   }

   public partial class InsertProcessTemplate : Form
   {
      private readonly ProcessTemplateHelper m_Process;
      /// <summary>
      /// Static, so every instance of the form writes to one logger named after the declaring type.
      /// </summary>
      private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

      public InsertProcessTemplate( ITaskFolder sourceFolder )
      {
         InitializeComponent();
         this.m_Process = new ProcessTemplateHelper(sourceFolder);
      }

      private void InsertProcessTemplate_Load( object sender, EventArgs e )
      {
         // Filling the list must come before the selection below, which depends on Items.Count.
         LoadProcessTemplates();

         // Pre-select the first item
         if ( this.Templates.Items.Count > 0 )
         {
            // Selecting item 0 and focusing the Insert button lets Enter insert the first template
            // at once.
            this.Templates.SetSelected(0, true);
            this.InsertButton.Focus();
         }
      }

      private void LoadProcessTemplates()
      {
         // Paths are kept in search order and are not de-duplicated, so a file reachable through
         // two of the folders is listed twice.
         var fileList = new List<string>();

         // First look in the configured folder for file templates
         var path = NovapointConfiguration.ProcessTemplateFolder;
         // Directory.Exists returns false for a null or missing path, so an unset folder is
         // skipped without any message.
         if ( Directory.Exists(path) )
         {
            // Only the top level of each folder is searched; subfolders are not.
            string[] files = Directory.GetFiles(path, "*.xml", SearchOption.TopDirectoryOnly);
            fileList.AddRange(files.ToArray());
         }

         // Next look in user-defined folder
         var pathQuadri = FilePathHelper.PathProcessTemplatesUserDefined();
         if ( Directory.Exists(pathQuadri) )
         {
            fileList.AddRange(Directory.GetFiles(pathQuadri, "*.xml", SearchOption.TopDirectoryOnly));
         }

         // Next look in configured sub folder in user folder 
         var pathUser = NovapointConfiguration.ProcessTemplateUserFolder;
         if ( Directory.Exists(pathUser) )
         {
            string[] files = Directory.GetFiles(pathUser, "*.xml", SearchOption.TopDirectoryOnly);
            fileList.AddRange(files.ToArray());
         }
         m_Log.Debug(string.Format("Found {0} process templates", fileList.Count));

         // Each file is loaded on its own, so one bad file does not stop the rest from being
         // listed.
         foreach ( var file in fileList )
            LoadTemplate(file);
      }

      private void LoadTemplate( string filename )
      {
         try
         {
            using ( var reader = XmlReader.Create(filename) )
            {
               try
               {
                  // Only the first element, the root, is examined, and its attributes alone make
                  // up the entry; the rest of the file is not read.
                  while ( reader.Read() )
                  {
                     // Search for the first top-level element
                     if ( reader.NodeType == XmlNodeType.Element )
                     {
                        string name = reader.GetAttribute("name");
                        string description = reader.GetAttribute("description");

                        var item = new TemplateItem(name, description, filename);
                        this.Templates.Items.Add(item);
                        // Returning inside the using block still disposes the reader and skips the
                        // warning below.
                        return;
                     }
                  }

                  // If we didn't find an element it isn't a valid process template, so don't add it to the
                  // list of available templates.
                  m_Log.WarnFormat("No valid process template found in XML file '{0}'", filename);
               }
               catch ( XmlException xe )
               {
                  // Malformed XML is only logged; the file just does not appear in the list.
                  m_Log.Error(string.Format("Error reading process template XML file {0}", filename), xe);
               }
            }
         }
         catch ( Exception e )
         {
            // Any other exception is logged and also shown to the user in a message box over the
            // main window.
            m_Log.Error(string.Format("Error reading process template XML file {0}", filename), e);
            VnMessageBox.Show(ApplicationBase.Instance.MainForm, string.Format(Resources.FileHandlingPolicies_ShowModelLoadingError_Loading_model_failed, filename));
         }
      }

      /// <summary>
      /// The button's DialogResult is OK, so the form closes with OK after this handler whether or
      /// not anything was inserted.
      /// </summary>
      private void InsertButton_Click( object sender, EventArgs e )
      {
         var item = this.Templates.SelectedItem as TemplateItem;
         // With nothing selected, for instance when the list is empty, nothing is inserted.
         if ( item == null )
            return;

         this.m_Process.Insert(item.FileName, false);
      }

      /// <summary>
      /// Returns the form's full type name, here "Cyvovo.Novapoint.Forms.InsertProcessTemplate", as
      /// its help identifier.
      /// </summary>
      public string ContextHelpID
      {
         get { return this.GetType().FullName; }
      }

      protected override void OnHelpButtonClicked( CancelEventArgs e )
      {
         // Cancelling stops the form's default help-cursor mode; the request goes to HelpUtility
         // instead.
         e.Cancel = true;
         base.OnHelpButtonClicked(e);
         HelpUtility.ProcessHelpRequest(this);
      }

      private void Templates_DoubleClick( object sender, EventArgs e )
      {
         // PerformClick runs the same path as clicking Insert, including closing the dialog
         // through the button's DialogResult.
         this.InsertButton.PerformClick();
      }
   }
}
