/*
 * Opens the conversion-rule editor on an existing, copied or newly created conversion file, and
 * reapplies project rules when the file on disk changes during editing. Each public overload
 * builds a ConversionFileInfo from a path or from source and destination format infos, sets its
 * feature catalogues, and passes it to one private core method per action. Editing resolves the
 * source and destination catalogues, loads the file into a ConversionSet and shows
 * ConversionRulesForm modally while a FileSystemWatcher records changes to that file. Copy and new
 * first ask for file details in ConversionFileInfoForm, save the file and its info, and then open
 * the same editor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;
using Cyvovo.Novapoint.Core.IO.ConversionFileUI;
using Cyvovo.Beldalio.Core.IO.ConversionFileUI.Properties;
using Cyvovo.Novapoint.Core.Tools.Utilities;


namespace Cyvovo.Beldalio.Core.IO.ConversionFileUI
{
	/// <summary>
	/// Holds no instance state; its instances only route calls to the private overloads, and the
	/// logger is the only static field.
	/// </summary>
	public class ConversionFileEdit
	{
		/// <summary>
		/// The logger is named after the declaring type, found through reflection at type
		/// initialisation.
		/// </summary>
		private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Returns true when the shared user conversion folder check passes; otherwise shows a
		/// program-settings message box and returns false, so callers can stop before showing any
		/// dialog.
		/// </summary>
		protected internal static bool ValidUserConversionFolder()
		{
			if (Common.ValidUserConversionFolder())
				return true;
            MessageBox.Show(Cyvovo.Beldalio.Core.IO.ConversionFileUI.Properties.Resources.ConversionFiles_ValidUserConversionFolder_Please_enter_a_valid_folder_for_User_Conversion_in_program_settings, Cyvovo.Beldalio.Core.IO.ConversionFileUI.Properties.Resources.ConversionFiles_ValidUserConversionFolder_Program_Settings, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

			return false;
		}

		/// <summary>
		/// Passes a null source model, so the selected features also take their default of null.
		/// </summary>
		public bool ShowEditorDialog(string fileName)
		{
			return this.ShowEditorDialog(fileName, null);
		}

		/// <param name="fileName">filename </param>
		/// <param name="sourceModel">Source QuadriModel</param>
		/// <param name="sourceSelectedFeatures">Selected SourceModel Features.<br></br><b>Null</b> - Feature Catalogue will populate with complete FC only.<br></br><b>Not Null</b> -Feature Catalogue will populate with only featurecode provided in Model</param>
		public bool ShowEditorDialog( string fileName, QuadriModel sourceModel, QuadriFeatureSet sourceSelectedFeatures = null )
		{
			// A null or empty name returns false without any message box.
			if (string.IsNullOrEmpty(fileName))
				return false; 

			ConversionFileInfo conversionFileInfo = new ConversionFileInfo(fileName);
			
			return this.ShowEditorDialog(conversionFileInfo, sourceModel, sourceSelectedFeatures);
		}

		/// <summary>
		/// Unlike the plain filename overload, this one takes the feature catalogue settings from
		/// the two format infos before editing.
		/// </summary>
		public bool ShowEditorDialog(string fileName, FormatInfo sourceInfo, FormatInfo destinationInfo, QuadriModel sourceModel, QuadriFeatureSet sourceSelectedFeatures = null)
		{
			if (string.IsNullOrEmpty(fileName))
				return false;

			ConversionFileInfo conversionFileInfo = new ConversionFileInfo(fileName);
			// The dynamic catalogues are set first, and SetIfLocalFC then adjusts them using the
			// same two format infos.
			conversionFileInfo.SetDynamicFeatureCatalogues(sourceInfo, destinationInfo);
            conversionFileInfo.SetIfLocalFC(sourceInfo, destinationInfo);
			return this.ShowEditorDialog(conversionFileInfo, sourceModel, sourceSelectedFeatures);
		}

		/// <summary>
		/// The source catalogue is taken from the source model's project instead of being looked up
		/// by the format info.
		/// </summary>
		public bool ShowEditorDialogForDymamicSourceFc( string fileName, FormatInfo sourceInfo, FormatInfo destinationInfo, QuadriModel sourceModel, QuadriFeatureSet sourceSelectedFeatures = null )
		{
			if ( string.IsNullOrEmpty( fileName ) )
				return false;

			// A null source model yields a null catalogue, which is passed on to
			// SetDynamicSourceFeatureCatalogue.
			var featureCatalogue = sourceModel?.Project.FeatureCatalogue;
			ConversionFileInfo conversionFileInfo = new ConversionFileInfo( fileName );
			conversionFileInfo.SetDynamicFeatureCatalogues( sourceInfo, destinationInfo );
			conversionFileInfo.SetDynamicSourceFeatureCatalogue( featureCatalogue );
			return this.ShowEditorDialog( conversionFileInfo, sourceModel, sourceSelectedFeatures );
		}

		/// <summary>
		/// The destination catalogue is identified by the given owner and producer instead of by
		/// the destination format info.
		/// </summary>
		public bool ShowEditorDialogForDymamicDestinationFc( string fileName, FormatInfo sourceInfo, FormatInfo destinationInfo, QuadriModel sourceModel, string destinationOwner, string destinationProducer, QuadriFeatureSet sourceSelectedFeatures = null )
		{
			if ( string.IsNullOrEmpty( fileName ) )
				return false;

			ConversionFileInfo conversionFileInfo = new ConversionFileInfo(fileName);
            conversionFileInfo.SetDynamicFeatureCatalogues(sourceInfo, destinationInfo);
            // This runs after SetDynamicFeatureCatalogues, so the owner and producer given here
            // are applied last.
            conversionFileInfo.SetDynamicDestinationFeatureCatalogue(destinationOwner, destinationProducer);
			return this.ShowEditorDialog( conversionFileInfo, sourceModel, sourceSelectedFeatures );
		}

		/// <summary>
		/// All edit entry points end here; the return value is true only when the user confirmed
		/// the editor and the conversion set holds changes.
		/// </summary>
		private bool ShowEditorDialog( ConversionFileInfo conversionFileInfo, QuadriModel sourceModel, QuadriFeatureSet sourceSelectedFeatures = null )
		{
			if (conversionFileInfo == null)
				throw new ArgumentNullException("conversionFileInfo");
			// The wait cursor is reset in the finally block, so every early return and any
			// exception also restore the default cursor.
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				m_Log.Debug("Opening conversion rules '" + conversionFileInfo.FullFilename + "'..."); 
				// A missing file is logged as a warning and reported to the user with its short
				// filename, and the method returns false.
				if (!conversionFileInfo.Exists)
				{
					m_Log.Warn("Unable to open conversion rules '" + conversionFileInfo.FullFilename  + "'. File not found."); 
					MessageBox.Show(Cyvovo.Beldalio.Core.IO.ConversionFileUI.Properties.Resources.ConversionFileEdit_ShowEditorDialog_Filename_does_not_exist + conversionFileInfo.Filename, Cyvovo.Beldalio.Core.IO.ConversionFileUI.Properties.Resources.ConversionFileEdit_ShowEditorDialog_Filename, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
				}


				// When the catalogue properties are incomplete, the log entry lists the formats,
				// catalogue ids and dynamic owner/producer pairs of both sides to show which value
				// is missing.
				if (!conversionFileInfo.IsPropertiesSet)
				{
                    m_Log.Warn("Unable to open conversion rules '" + conversionFileInfo.FullFilename + "'. IsPropertiesSet returned false." + Environment.NewLine +
                               "SourceFormat:" + conversionFileInfo.SourceFormat + ", " + $"SourceFeatureCatalogPid: {conversionFileInfo.SourceFeatureCatalogPid}, " + 
                               "SourceOwnerProducer: " + $"{conversionFileInfo.SourceDynamicOwner}/{conversionFileInfo.SourceDynamicProducer}, " + "DestinationFormat:" + 
                               conversionFileInfo.DestinationFormat + ", " + $"DestinationFeatureCatalogPid: {conversionFileInfo.DestinationFeatureCatalogPid}, " + "DestinationOwnerProducer " +
                               $"{conversionFileInfo.DestinationDynamicOwner}/{conversionFileInfo.DestinationDynamicProducer}");

                    MessageBox.Show(Cyvovo.Beldalio.Core.IO.ConversionFileUI.Properties.Resources.ConversionFileEditDialog_PopulateConversionFile_Please_set_Source_and_Destination_Feature_Catalog, Cyvovo.Beldalio.Core.IO.ConversionFileUI.Properties.Resources.ConversionFileEditDialog_PopulateConversionFile_Feature_Catalog, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

					// The info form is opened on the existing file so the user can set the
					// catalogues; cancelling aborts the edit, and the properties are not checked
					// again after OK.
					ConversionFileInfoForm myConversionFileInfoForm = new ConversionFileInfoForm(conversionFileInfo, null, false, false);
					if (myConversionFileInfoForm.ShowDialog() != DialogResult.OK)
						return false;
					// Read-only files keep their edited info in memory only, so the editor still
					// uses the new catalogue values without writing them back.
					if (!conversionFileInfo.ReadOnly)
						conversionFileInfo.SaveConversionFileInfo();
				}

				// Both catalogues must be non-null here, because the next overload reads their
				// owner, producer and id to build its log message.
				FeatureCatalog sourceFeatureCatalog = Common.GetSourceFeatureCatalog(conversionFileInfo);
				FeatureCatalog destFeatureCatalog = Common.GetDestinationFeatureCatalog(conversionFileInfo);

				return ShowEditorDialog(sourceModel, sourceSelectedFeatures, sourceFeatureCatalog, destFeatureCatalog, conversionFileInfo);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Loads the file, builds the editable data set and the Conversion around it, and shows the
		/// rules form; it returns true only for OK with pending changes.
		/// </summary>
		private static bool ShowEditorDialog(QuadriModel sourceModel , QuadriFeatureSet sourceSelectedFeatures , FeatureCatalog sourceFeatureCatalog, FeatureCatalog destFeatureCatalog, ConversionFileInfo conversionFileInfo )
		{
			// The log records owner, producer and persistent id of both catalogues, in that order,
			// for source then destination.
			m_Log.InfoFormat("Showing Editor dialog with srcFc (owner:{0} producer:{1} id: {2}) and destFc (owner:{3} producer:{4} id: {5})"
				, sourceFeatureCatalog.Owner, sourceFeatureCatalog.Producer, sourceFeatureCatalog.PersistentID
				, destFeatureCatalog.Owner, destFeatureCatalog.Producer, destFeatureCatalog.PersistentID);

			// The rules file is read from disk on every call, so edits saved by an earlier session
			// are picked up.
			var conversionFile = new Cyvovo.Core.IO.Quadri.ConversionFileHandler.ConversionFile();
			conversionFile.Load(conversionFileInfo.FullFilename);

			// The data set is filled from the loaded file and both catalogues; HasChanges on this
			// set later decides the return value.
			ConversionSet conversionSet = ConversionSetAdapter.PopulateDataSet( conversionFile, conversionFileInfo, sourceFeatureCatalog, destFeatureCatalog );
			var conversion = new Conversion(conversionSet, sourceFeatureCatalog, destFeatureCatalog, conversionFileInfo);
			conversion.SourceModel          = sourceModel;
			conversion.SourceSelectedFeatures = sourceSelectedFeatures;

			// The form is disposed when the block ends, after the result and the change check have
			// been read.
			using (ConversionRulesForm formRules = new ConversionRulesForm(conversion))
			{
				// The wait cursor set by the caller is cleared before the modal form opens, so the
				// user does not see a busy cursor while editing.
				Cursor.Current = Cursors.Default;
				string conversionRuleChanged = string.Empty;
				// The watcher covers only this file name inside its folder, so changes to other
				// files there are ignored.
				var fileSystemWatcher = new FileSystemWatcher(conversionFileInfo.Folder, conversionFileInfo.Filename);
				// The lambda captures the local string and passes it by reference, so the handler
				// writes the changed path straight into conversionRuleChanged; if several events
				// arrive, the last path wins.
				fileSystemWatcher.Changed += (s,e)=> MarkConversionRuleFileChanged(s,e, ref conversionRuleChanged);
				
				fileSystemWatcher.EnableRaisingEvents = true;
				// Watching is enabled only while the modal form is open, so saves made from the
				// editor are recorded.
				var dialogResult = formRules.ShowDialog();
				// Events are turned off before the path is read, so no later change can overwrite
				// it while the project rules are being reapplied.
				fileSystemWatcher.EnableRaisingEvents = false;
				OnConversionRuleFileChanged( conversionRuleChanged );
				// Project rules are reapplied before this check, so a cancelled editor still
				// triggers them if the file was saved while it was open.
				if (dialogResult != DialogResult.OK)
					return false;

				// An OK with no pending changes still returns false, the same result as
				// cancelling.
				if (!conversionSet.HasChanges())
					return false;
			}

			return true;
		}

		/// <summary>
		/// Used only as the watcher's Changed handler target; it stores the event's full path in
		/// the caller's variable.
		/// </summary>
		private static void MarkConversionRuleFileChanged(object source, FileSystemEventArgs e, ref string changed)
		{
			changed = e.FullPath;
		}

		/// <summary>
		/// For every loaded QuadriModel, reapplies the after-import project rules of each project
		/// rule task whose last execution lists the changed file.
		/// </summary>
		private static void OnConversionRuleFileChanged(string filename)
		{
			if ( string.IsNullOrEmpty( filename ) )
				return;

			// Models of other types are skipped by the pattern match below.
			foreach ( var model in ApplicationBase.DataManager.Models )
			{
				if ( model is QuadriModel quadriModel )
				{
					foreach ( var task in ProjectRuleTaskHelper.GetAllProjectRuleTasks( quadriModel ) )
					{
						var ser = new ProjectRuleTaskSerializer();
						ser.Initialize(task.LastExecution);
						// A null rule list is treated as empty, so a task without conversion rules
						// never matches.
						var rules = ser.ConversionRules?.ToList() ?? new List<string>();
						// The match uses the list's default string equality, so the stored path
						// must equal the watcher's full path exactly, including letter case.
						if ( rules.Contains( filename ) )
						{
                            // The task's full rule list and its attachment folder are passed on,
                            // not only the changed file.
                            ser.ApplyProjectRules(ProjectRuleType.ProjectRuleAfterImport, ser.ConversionRules, ser.GetAttachmentFolderPath() );
						}
					}
				}
			}
		}

		/// <summary>
		/// Show ConversionRules Copy dialog, add &lt;Name&gt; Copy and set it to save as local and show Conversion Rules editor
		/// </summary>
		public ConversionFileInfo ShowCopyDialog( string fileName, QuadriModel sourceModel, QuadriFeatureSet sourceSelectedFeatures = null)
		{
			// The folder check comes first, so an invalid folder shows its message even when the
			// source file is missing.
			if (!ValidUserConversionFolder())
				return null;

			// A missing source file returns null without a message, unlike the edit path, which
			// reports it.
			if (!File.Exists(fileName))
				return null; 

			ConversionFileInfo fromConversionFileInfo = new ConversionFileInfo(fileName) ;
			return this.ShowCopyDialog( fromConversionFileInfo, sourceModel, sourceSelectedFeatures );
		}
		/// <summary>
		/// Show ConversionRules Copy dialog, add &lt;Name&gt; Copy and set it to save as local and show Conversion Rules editor
		/// </summary>
		public ConversionFileInfo ShowCopyDialog(string fileName, FormatInfo sourceInfo, FormatInfo destinationInfo, QuadriModel sourceModel, QuadriFeatureSet sourceSelectedFeatures = null)
		{
			// Same checks as the plain copy overload, followed by catalogue setup from the format
			// infos.
			if (!ValidUserConversionFolder())
				return null;

			if (!File.Exists(fileName))
				return null;
			ConversionFileInfo fromConversionFileInfo = new ConversionFileInfo(fileName);
			fromConversionFileInfo.SetDynamicFeatureCatalogues(sourceInfo, destinationInfo);
            fromConversionFileInfo.SetIfLocalFC(sourceInfo, destinationInfo);

			return this.ShowCopyDialog(fromConversionFileInfo, sourceModel, sourceSelectedFeatures);
		}
		/// <summary>
		/// Show ConversionRules Copy dialog, add &lt;Name&gt; Copy and set it to save as local and show Conversion Rules editor
		/// </summary>
		private ConversionFileInfo ShowCopyDialog( ConversionFileInfo fromConversionFileInfo, QuadriModel sourceModel, QuadriFeatureSet sourceSelectedFeatures = null)
		{
			// Lists existing files with the same formats and versions, which the info form
			// receives together with the copy.
			var conversionFileInfoSortedList = ConversionFileInfo.GetConversionFiles(fromConversionFileInfo.SourceFormat, fromConversionFileInfo.DestinationFormat, fromConversionFileInfo.SourceVersion, fromConversionFileInfo.DestinationVersion, null);

			// The clone is cleared of its filename so that it no longer refers to the source file
			// on disk.
			ConversionFileInfo toConversionFileInfo = fromConversionFileInfo.Clone(); 
			toConversionFileInfo.Filename = string.Empty;
			// The copy name gets the localised Copy text appended after a space; an empty name
			// becomes that text alone.
			if (toConversionFileInfo.Name.Length > 0)
				toConversionFileInfo.Name = toConversionFileInfo.Name + " " + Properties.Resources.ConversionFileEditDialog_ConversionFileCopy_Copy;
			else
				toConversionFileInfo.Name = Properties.Resources.ConversionFileEditDialog_ConversionFileCopy_Copy;
			ConversionFileInfoForm myConversionFileInfoForm = new ConversionFileInfoForm(toConversionFileInfo, conversionFileInfoSortedList, true, true);
			if (myConversionFileInfoForm.ShowDialog() != DialogResult.OK)
				return null;
			try
			{
				// A failed copy is shown with the exception text, logged, and ends the method with
				// null, so nothing is saved.
				fromConversionFileInfo.Copy(toConversionFileInfo);
			}
			catch (Exception ex)
			{
                MessageBox.Show(Cyvovo.Beldalio.Core.IO.ConversionFileUI.Properties.Resources.ConversionFileEditDialog_ConversionFileCopy_Error_in_copy + ex, Cyvovo.Beldalio.Core.IO.ConversionFileUI.Properties.Resources.ConversionFileEditDialog_ConversionFileCopy_Copy, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				m_Log.Error("Error in Copying Conversion File!", ex);
				return null;
			}
			// Save failures are only reported and logged; the editor still opens and the copy's
			// info is returned.
			try
			{
				toConversionFileInfo.SaveConversionFileInfo();
				if ( toConversionFileInfo.SaveAsProjectRule )
				{
					ProjectRuleTaskHelper.SaveAsProjectRuleAttachement( toConversionFileInfo );
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(Cyvovo.Beldalio.Core.IO.ConversionFileUI.Properties.Resources.ConversionFileEditDialog_ConversionFileCopy_Error_in_saving + ex, Cyvovo.Beldalio.Core.IO.ConversionFileUI.Properties.Resources.ConversionFileEditDialog_ConversionFileCopy_Conversion_Rule_Info);
				m_Log.Error("Error in Saving Conversion File!", ex);
			}
			// The editor's result is ignored; the copied info is returned whether or not the user
			// changed any rules.
			ShowEditorDialog(toConversionFileInfo, sourceModel, sourceSelectedFeatures);
		    return toConversionFileInfo;
		}

		private void SaveAsProjectRuleAttachement( ConversionFileInfo conversionFileInfoTo )
		{
			var serializer = new ProjectRuleTaskSerializer();
			var execution = conversionFileInfoTo.ProjectRuleTask.LastExecution;
			serializer.Initialize( execution );
			var conversionRules = serializer.ConversionRules;
			var conversionRulesNew = new string[ conversionRules.Length + 1 ];
			conversionRules.CopyTo( conversionRulesNew, 0 );
			var fullConversionRuleName = conversionFileInfoTo.FullFilenameSuggestion;
			conversionRulesNew.SetValue( fullConversionRuleName, conversionRules.Length );
			conversionFileInfoTo.FullFilename = fullConversionRuleName;
			serializer.ConversionRules = conversionRulesNew;
		}

		/// <summary>
		/// Show ConversionRules Copy dialog, add &lt;Name&gt; Copy and set it to save as local and show Conversion Rules editor
		/// </summary>
		public ConversionFileInfo ShowCopyDialogForDymamicSourceFc( string fileName, FormatInfo sourceInfo, FormatInfo destinationInfo, QuadriModel sourceModel, QuadriFeatureSet sourceSelectedFeatures = null )
		{
			// Same checks as the other copy overloads; the source catalogue then comes from the
			// source model's project.
			if ( !ValidUserConversionFolder() )
				return null;

			if ( !File.Exists( fileName ) )
				return null;

			// A null source model gives a null catalogue to SetDynamicSourceFeatureCatalogue.
			var featureCatalogue = sourceModel?.Project.FeatureCatalogue;
			ConversionFileInfo fromConversionFileInfo = new ConversionFileInfo( fileName );
			fromConversionFileInfo.SetDynamicFeatureCatalogues( sourceInfo, destinationInfo );
			fromConversionFileInfo.SetDynamicSourceFeatureCatalogue( featureCatalogue );

			return this.ShowCopyDialog( fromConversionFileInfo, sourceModel, sourceSelectedFeatures );
		}

		/// <summary>
		/// Show ConversionRules Copy dialog, add &lt;Name&gt; Copy and set it to save as local and show Conversion Rules editor
		/// </summary>
		public ConversionFileInfo ShowCopyDialogForDymamicDestinationFc( string fileName, FormatInfo sourceInfo, FormatInfo destinationInfo, QuadriModel sourceModel, string destinationOwner, string destinationProducer, QuadriFeatureSet sourceSelectedFeatures = null )
		{
			// Same checks as the other copy overloads; the destination catalogue is then set from
			// the given owner and producer.
			if ( !ValidUserConversionFolder() )
				return null;

			if ( !File.Exists( fileName ) )
				return null;

			ConversionFileInfo fromConversionFileInfo = new ConversionFileInfo( fileName );
			fromConversionFileInfo.SetDynamicFeatureCatalogues( sourceInfo, destinationInfo );
			fromConversionFileInfo.SetDynamicDestinationFeatureCatalogue( destinationOwner, destinationProducer );

			return this.ShowCopyDialog(fromConversionFileInfo, sourceModel, sourceSelectedFeatures);
		}

		/// <summary>
		/// Both format infos are read without a null check, so they must be non-null.
		/// </summary>
		public ConversionFileInfo ShowNewDialog(FormatInfo sourceInfo, FormatInfo destinationInfo, QuadriModel sourceModel, QuadriFeatureSet sourceSelectedFeatures = null)
		{
			if (!ValidUserConversionFolder())
				return null;

            // The formats, versions and type registry ids of both format infos fill the new file's
            // info, which is placed in the shared config files folder.
            string sourceFormat = sourceInfo.Format;
            string destinationFormat = destinationInfo.Format;

            var sourceFormatVersion = sourceInfo.Version;
            var destinationFormatVersion = destinationInfo.Version;

			// The last constructor argument is empty, and the catalogue pids are set from each
			// side's TypeRegistryId.
			ConversionFileInfo conversionFileInfo = new ConversionFileInfo(Common.MyConfigFilesFolder, sourceFormat, sourceFormatVersion, destinationFormat, destinationFormatVersion , string.Empty)
                                                        { SourceFeatureCatalogPid = sourceInfo.TypeRegistryId, DestinationFeatureCatalogPid = destinationInfo.TypeRegistryId};
            conversionFileInfo.SetDynamicFeatureCatalogues(sourceInfo, destinationInfo);
            conversionFileInfo.SetIfLocalFC(sourceInfo, destinationInfo);

            return this.ShowNewDialog( conversionFileInfo, sourceModel, sourceSelectedFeatures );
		}

		/// <summary>
		/// Like ShowNewDialog, but the source catalogue comes from the source model's project, and
		/// SetIfLocalFC is not called.
		/// </summary>
		public ConversionFileInfo ShowNewDialogForDymamicSourceFc( FormatInfo sourceInfo, FormatInfo destinationInfo, QuadriModel sourceModel, QuadriFeatureSet sourceSelectedFeatures = null )
		{
			if ( !ValidUserConversionFolder() )
				return null;

            string sourceFormat = sourceInfo.Format;
            string destinationFormat = destinationInfo.Format;

            var sourceFormatVersion = sourceInfo.Version;
            var destinationFormatVersion = destinationInfo.Version;

            var featureCatalogue = sourceModel?.Project.FeatureCatalogue;
			ConversionFileInfo conversionFileInfo = new ConversionFileInfo( Common.MyConfigFilesFolder, sourceFormat, sourceFormatVersion, destinationFormat, destinationFormatVersion , string.Empty )
                                                        { SourceFeatureCatalogPid = sourceInfo.TypeRegistryId, DestinationFeatureCatalogPid = destinationInfo.TypeRegistryId };
            conversionFileInfo.SetDynamicFeatureCatalogues( sourceInfo, destinationInfo );
			conversionFileInfo.SetDynamicSourceFeatureCatalogue( featureCatalogue );

			return this.ShowNewDialog( conversionFileInfo, sourceModel, sourceSelectedFeatures );
		}

		/// <summary>
		/// Uses the constructor overload without format versions, and sets the destination
		/// catalogue from the given owner and producer.
		/// </summary>
		public ConversionFileInfo ShowNewDialogForDymamicDestFc( FormatInfo sourceInfo, FormatInfo destinationInfo, string destinationOwner, string destinationProducer, QuadriModel sourceModel , QuadriFeatureSet sourceSelectedFeatures = null)
		{
			if ( !ValidUserConversionFolder() )
				return null;

            string sourceFormat = sourceInfo.Format;
            string destinationFormat = destinationInfo.Format;

			// Only formats are passed here, so this info's versions come from that constructor,
			// not from the format infos.
			ConversionFileInfo conversionFileInfo = new ConversionFileInfo(Common.MyConfigFilesFolder, sourceFormat, destinationFormat , string.Empty)
                                                        { SourceFeatureCatalogPid = sourceInfo.TypeRegistryId, DestinationFeatureCatalogPid = destinationInfo.TypeRegistryId };
            conversionFileInfo.SetDynamicFeatureCatalogues( sourceInfo, destinationInfo );
			conversionFileInfo.SetDynamicDestinationFeatureCatalogue( destinationOwner, destinationProducer );

			return this.ShowNewDialog( conversionFileInfo, sourceModel, sourceSelectedFeatures );
		}

		/// <summary>
		/// Names the new file, asks for details, writes an empty rules file and its info, and then
		/// opens the editor on it.
		/// </summary>
		private ConversionFileInfo ShowNewDialog(ConversionFileInfo conversionFileInfo, QuadriModel sourceModel , QuadriFeatureSet sourceSelectedFeatures)
		{
			if (conversionFileInfo == null)
				return null;

			// Existing files for the same formats and versions are keyed by full filename, which
			// the naming loop below checks.
			var conversionFileInfoSortedList = ConversionFileInfo.GetConversionFiles(conversionFileInfo.SourceFormat, conversionFileInfo.DestinationFormat, conversionFileInfo.SourceVersion, conversionFileInfo.DestinationVersion, null); 
            conversionFileInfo.Name = Properties.Resources.ConversionFiles_ConversionFileNew_New; 
            conversionFileInfo.Description = string.Empty;
			// The base name is kept so that each numbered attempt is built from it and numbers are
			// not appended one after another.
			string name = conversionFileInfo.Name;
			int i = 1;
			// Example: if the suggested paths for "New" and "New (1)" already exist, the first
			// pass tries "New (1)", the second "New (2)", and the loop stops on the first
			// suggestion not in the list.
			while (conversionFileInfoSortedList.ContainsKey(conversionFileInfo.FullFilenameSuggestion))
			{
				conversionFileInfo.Name = name + " (" + i + ")";
				i++;
			}
			// The same list is passed to the form, and cancelling returns null before anything is
			// written.
			ConversionFileInfoForm myConversionFileInfoForm = new ConversionFileInfoForm( conversionFileInfo , conversionFileInfoSortedList, true, true);
			if (myConversionFileInfoForm.ShowDialog() != DialogResult.OK)
				return null;
			try
			{
				// An empty rules file is saved at the suggested path before the info is saved, so
				// the editor can then load it from disk.
				Cyvovo.Core.IO.Quadri.ConversionFileHandler.ConversionFile conversionFile = new Cyvovo.Core.IO.Quadri.ConversionFileHandler.ConversionFile();

				var fullFilenameSuggestion = conversionFileInfo.FullFilenameSuggestion;
				conversionFile.Save(fullFilenameSuggestion);
				// FullFilename is set only after the save succeeds; an exception leaves it unset
				// and skips the info save.
				conversionFileInfo.FullFilename = fullFilenameSuggestion;

				conversionFileInfo.SaveConversionFileInfo();
				if (conversionFileInfo.SaveAsProjectRule)
				{
					ProjectRuleTaskHelper.SaveAsProjectRuleAttachement(conversionFileInfo);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(Cyvovo.Beldalio.Core.IO.ConversionFileUI.Properties.Resources.ConversionFileEditDialog_ConversionFileCopy_Error_in_saving + ex, Cyvovo.Beldalio.Core.IO.ConversionFileUI.Properties.Resources.ConversionFileEditDialog_ConversionFileNew_Conversion_File_Info);
				m_Log.Error("Error in Saving Conversion File!", ex);
			}
			// The editor opens even after a save error, and its result does not change the
			// returned info.
			this.ShowEditorDialog(conversionFileInfo, sourceModel, sourceSelectedFeatures);

            return conversionFileInfo;
		}

		/// <summary>
		/// Opens the conversion files dialog modally, then resets the cursor.
		/// </summary>
		public bool ShowDialog()
		{
		    var gobbledyGook = new ConversionFiles();
            gobbledyGook.ShowDialog();
			Cursor.Current = Cursors.Default;
           // Returns false whatever the user did in the dialog.
           return false;
        }
	}
}
