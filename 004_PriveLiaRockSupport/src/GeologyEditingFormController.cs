/*
 * Static entry points that load a tunnel structure or a diary, open it in a modal
 * GeologyEditingForm, and release everything once the dialog closes.
 * OpenWithMostRecentlyUsedProject works from remembered file paths, and asks for them through a
 * settings dialog when none are remembered. OpenWithDCMGUID and OpenDiaryWithDCMGUID load by task
 * GUID and fall back to read-only when the returned status is below 1. OpenScannerDataWithDCMGUID
 * triangulates scanner data into a result file without showing the editor. The structure-loading
 * paths store the loaded structure in the GlobalData singleton before going on, so code that reads
 * the singleton sees it. Range-error markers from loading go to WarnAboutTunnelExtent, and
 * DecodeBase64GUID turns a base64 task GUID into a folder name.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using PriveLiaClassLibrary;
using structure;
using PriveLia.RockSupport.Forms;

using PriveLiaClassLibrary.Source;
using PriveLiaClassLibrary.Forms;
using PriveLiaClassLibrary.Interfaces;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms.VisualStyles;
using PriveLiaClassLibrary.PointCloudImport;

namespace PriveLia.RockSupport
{
    public class GeologyEditingFormController
    {
        /// <summary>
        /// Opens the editor on the remembered file set. When no remembered names are available, the
        /// user picks files in TunnelProjectSettingsForm, and cancelling that dialog ends the
        /// method with nothing loaded. The terrain-model flag comes only from that dialog and stays
        /// false on the remembered path.
        /// </summary>
        public static void OpenWithMostRecentlyUsedProject()
        {
            string mruprojectFile;
            string mrugeomFile;
            string mruroadFile;
            string mrutunnelFile;
            string mrushiftlogFile;
            bool useTerrainModel = false;

            structure.StructurePaths paths = null;

            if(!structure.Structure.GetMostRecentlyUsedFileNames(out mruprojectFile, out mrugeomFile, out mruroadFile, out mrutunnelFile, out mrushiftlogFile))
            {
                TunnelProjectSettingsForm settingsForm = new TunnelProjectSettingsForm();
                if (DialogResult.OK != settingsForm.ShowDialog())
                {
                    return;
                }
                // On this path the road project file name serves as both the project name and the
                // road model name.
                mruprojectFile = settingsForm.MyRoadProjectFileName;
                mrugeomFile = settingsForm.MyTunnelGeometryFileName;
                mrushiftlogFile = settingsForm.MyShiftLogFileName;
                mruroadFile = settingsForm.MyRoadProjectFileName;
                useTerrainModel = settingsForm.UseTerrainModel;
            }

            paths = new structure.StructurePaths(mrugeomFile, mruroadFile, mrutunnelFile, mrushiftlogFile, useTerrainModel);

			structure.Structure w = new structure.Structure();
			structure.Diary di = new structure.Diary();

            ArrayList errorChg = new ArrayList();
            // Chainage range problems are not reported as a failure but collected in errorChg, so
            // a true return may still carry warnings.
            if (!w.LoadStructure(mrugeomFile, mruroadFile, errorChg))
            {
                MessageBox.Show("File: " + mrugeomFile, "Read File Failed!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // WarnAboutTunnelExtent reads the first entry without checking the count, so it is
            // only called once the list is known to be non-empty.
            if (errorChg.Count > 0)
            {
				WarnAboutTunnelExtent(errorChg, paths);
            }

            PriveLiaClassLibrary.Source.GlobalData.GetSingleton().CurrentStructure = w;

			GeologyEditingForm Frm = null;		
            structure.RefLine ROUTE = w.GetRefLinePtr(1);
            if (ROUTE == null)
            {
                MessageBox.Show(PriveLia.RockSupport.Properties.Resource.strErrNoRefLineSelected, PriveLia.RockSupport.Properties.Resource.strErrHeadGeneral, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            Frm = new GeologyEditingForm();

			Frm.RefLine = ROUTE;
			Frm.RefLine.SetPathToTunnelProject(mruprojectFile);
			Frm.RefLine.SetPathToGeometryFileName(mrugeomFile);
			Frm.ProjectFilename = mruprojectFile;
			// The road model name is the road file name with ".GEN" appended, so "Road1" becomes
			// "Road1.GEN".
			Frm.RoadModelFileName = mruroadFile + ".GEN";
			Frm.TunnelGeometryFile = mrugeomFile;
			Frm.ShiftLogFileName = mrushiftlogFile;
			Frm.IsAutoCad = true;
			Frm.MyCurrentExternalReport = new ExternalReport();
			Frm.Tunnel = w;
            
			// DeleteMarkedFiles(0) runs when the dialog ends with anything but OK, and
			// DeleteMarkedFiles(1) runs when the form reports DoSave. The two checks are
			// independent, so both can run for one session.
			if (DialogResult.OK != Frm.ShowDialog())
			{
				ROUTE.DeleteMarkedFiles(0);
			}

			if (Frm.DoSave)
			{
				ROUTE.DeleteMarkedFiles(1);
			}

			// Cleanup comes only after both DeleteMarkedFiles calls, since those go through ROUTE.
			// The diary held by the form is disposed and its reference cleared before the
			// structure and the form are disposed, and a forced collection follows.
			ROUTE.Dispose();
			ROUTE = null;

			if (Frm.Diary != null)
			{
				Frm.Diary.Dispose();
				Frm.Diary = null;
			}

			w.Dispose();
			w = null;
			Frm.Dispose();
			Frm = null;
			System.GC.Collect();
        }

        /// <summary>
        /// Opens the editor on a structure loaded from a DCM task GUID. It shows a progress form
        /// whose Update method receives both load progress and diary progress, and it restores the
        /// previous cursor on every return path.
        /// </summary>
        public static void OpenWithDCMGUID(string sDCMGUID)
        {
			structure.Structure.DCMLoadProgressCallbackDelegate pfunc;
			structure.Diary.DCMDiaryProgressCallbackDelegate diaryDelegate;

			ArrayList errorIDList = new ArrayList();
            ArrayList errorMessageList = new ArrayList();
            ArrayList errorSeverity = new ArrayList();
            
            structure.Structure w = new structure.Structure();
			structure.Diary di = new structure.Diary();

            int status = 0;
            string errMesage = "";
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            GlobalData gd = GlobalData.GetSingleton();
            DCMLoadProgressForm dCMLoadProgressFrm = new DCMLoadProgressForm();
            dCMLoadProgressFrm.Show();
            pfunc = new structure.Structure.DCMLoadProgressCallbackDelegate(dCMLoadProgressFrm.Update);
            diaryDelegate = new structure.Diary.DCMDiaryProgressCallbackDelegate(dCMLoadProgressFrm.Update);
            int taskType = 3; //default type

            bool loaded = w.LoadStructure(sDCMGUID, errorIDList, ref errMesage, out status, pfunc, taskType);
            w.GetErrorMessages(errorMessageList, errorSeverity);

            // a message starting with '*' reports data loss
            int i = 0;
            // Messages are collected whether or not loading succeeded. The loop stops at the first
            // message starting with '*'. If there is none, i ends equal to Count and errMesage
            // keeps the text returned by LoadStructure.
            for (; i < errorMessageList.Count; i++)
            {
                if (((string)errorMessageList[i])[0] == '*')
                {
                    break;
                }
            }
            if (i < errorMessageList.Count)
            {
                errMesage = (string)errorMessageList[i];
            }

            // A failed load that carries a data-loss message does not abort: the message is shown
            // and the method goes on to open the editor. Any other failure closes the progress
            // form, reports the GUID and status, and returns.
            if (!loaded)
            {
                if (errMesage.Length > 0 && errMesage[0] == '*')
                {
                    MessageBox.Show(errMesage, "Data loss in current project", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                else
                {
                    dCMLoadProgressFrm.Hide();
                    dCMLoadProgressFrm.Dispose();
                    dCMLoadProgressFrm = null;

                    MessageBox.Show("GUID: " + sDCMGUID + ", status = " + status.ToString() + "\r\n" + errMesage, "Reading GUID from DCM failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    Cursor.Current = oldCursor;
                    return;
                }
            }

            if (errorIDList.Count > 0)
            {
                // A DCM load has no StructurePaths, so null is passed.
                WarnAboutTunnelExtent(errorIDList, null);
            }

            gd.CurrentStructure = w;
            GeologyEditingForm frm = null;

            structure.RefLine ROUTE = w.GetRefLinePtr(1);
            if (ROUTE == null)
            {
                dCMLoadProgressFrm.Hide();
                dCMLoadProgressFrm.Dispose();
                dCMLoadProgressFrm = null;

                MessageBox.Show(PriveLia.RockSupport.Properties.Resource.strErrNoRefLineSelected, PriveLia.RockSupport.Properties.Resource.strErrHeadGeneral, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                Cursor.Current = oldCursor;
                return;
            }

            frm = new GeologyEditingForm();

            // A status below 1, for example 0, opens the form read-only and warns the user. A
            // status of 1 or more leaves it editable.
            if (status < 1)
            {
                frm.ReadOnly = true;
                MessageBox.Show(PriveLia.RockSupport.Properties.Resource.strReadOnlyWarning, PriveLia.RockSupport.Properties.Resource.strReadOnly, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            frm.RefLine = ROUTE;
            frm.IsAutoCad = true;
            frm.MyCurrentExternalReport = new ExternalReport();
            frm.ShiftLogFileNames = w.GetDCMDiaryGUIDs();
            frm.ShiftLogName = w.GetDCMDiaryName();
            // A DCM load has no project file, so the task name also stands in as the project file
            // name.
            frm.TaskName = structure.Structure.GetTaskName(sDCMGUID);

            frm.ProjectFilename = frm.TaskName;
            frm.TaskGUID = sDCMGUID;
            frm.Tunnel = w;

            {
                uint taskFlags = gd.TaskFlags;
                // Bit 0 of the global task flags follows the read-only state and the other bits
                // are kept. For example, flags 6 become 6 | 1 = 7 when read-only, and flags 7
                // become 7 & ~1 = 6 when editable.
                gd.TaskFlags = frm.ReadOnly ? taskFlags | 1 : taskFlags & (~1u); 
            }

            // The progress form is not closed here. It is handed to the editing form still shown,
            // together with the diary progress delegate that targets it.
            frm.FormToHide = dCMLoadProgressFrm;
            frm.DiaryDelegate = diaryDelegate;

            if (DialogResult.OK != frm.ShowDialog())
            {
                ROUTE.DeleteMarkedFiles(0);
            }
            if (frm.DoSave)
            {
                ROUTE.DeleteMarkedFiles(1);
            }

            ROUTE.Dispose();
            ROUTE = null;

            if (frm.Diary != null)
            {
                frm.Diary.Dispose();
                frm.Diary = null;
            }

            w.Dispose();
            w = null;
            frm.Dispose();
            frm = null;
            System.GC.Collect();
            Cursor.Current = oldCursor;
        }

        /// <summary>
        /// Opens the editor in diary mode on a single diary loaded from a DCM GUID, without loading
        /// any structure.
        /// </summary>
        public static void OpenDiaryWithDCMGUID(string sDCMGUID)
        {
            structure.RefLine ROUTE;
            structure.Diary di = new structure.Diary();

            int status = 0;
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            ROUTE = new structure.RefLine(1);
            PriveLiaClassLibrary.Source.GlobalData.GetSingleton().CurrRefLine = ROUTE;

            // No progress callback is given. status receives the access level, and a value below 1
            // is treated as read-only further down.
            if (!di.Load(sDCMGUID, ref status, (structure.Diary.DCMDiaryProgressCallbackDelegate)null))
            {
                MessageBox.Show("GUID: " + sDCMGUID, PriveLia.RockSupport.Properties.Resource.strCaptionReadingGuidFailed, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            GeologyEditingForm frm = new GeologyEditingForm();
            if (status < 1)
            {
                frm.ReadOnly = true;
                MessageBox.Show(PriveLia.RockSupport.Properties.Resource.strReadOnlyWarning, PriveLia.RockSupport.Properties.Resource.strReadOnly, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                frm.ReadOnlyDiaryMode = true;
            }
            frm.DiaryMode = true;
            frm.IsAutoCad = true;
            frm.Diary = di;
            frm.TaskName = structure.Structure.GetTaskName(sDCMGUID);

            // The dialog result is not checked. The diary disposed afterwards is whichever one
            // frm.Diary holds when the form closes.
            frm.ShowDialog();

            frm.Diary.Dispose();
            frm.Dispose();
            frm = null;

            System.GC.Collect();
        }

        /// <summary>
        /// Launch the Scanner Data Import form
        /// .\model\{58cd04ba-28ab-4d67-af46-fa4e73851847.d3d files generated here
        /// </summary>
        /// <param name="sScannerDataGuid"></param>
        public static void OpenScannerDataWithDCMGUID(string sScannerDataGuid)
        {
            // Loads the structure for the scanner task and finds the ScannedData whose TaskGuid
            // equals the given GUID. It triangulates that data into a TIN file under the model
            // folder and records the output file and the chainage range on the task. Results and
            // errors are reported through Structure.ProcessInfo.
            structure.Structure.DCMLoadProgressCallbackDelegate pfunc;
            structure.ScannedData ScannerData = null;
            ArrayList errorIDList = new ArrayList();

            int status = 0;
            string errMesage = "";
            DCMLoadProgressForm dCMLoadProgressFrm = new DCMLoadProgressForm();
            dCMLoadProgressFrm.Text = PriveLia.RockSupport.Properties.Resource.CaptionImportingScannerData;
            dCMLoadProgressFrm.Show();
            pfunc = new structure.Structure.DCMLoadProgressCallbackDelegate(dCMLoadProgressFrm.Update);
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            structure.Structure w = new structure.Structure();
            w.LoadStructure(sScannerDataGuid, errorIDList, ref errMesage, out status, pfunc, 4);
            GlobalData.GetSingleton().CurrentStructure = w;

            structure.RefLine ROUTE = w.GetRefLinePtr(1);
            if (ROUTE != null)
            {
                // The list is searched in order, and the first entry with a matching TaskGuid
                // wins.
                foreach (structure.ScannedData data in ROUTE.GetAllScannedData(true))
                {
                    if (data.TaskGuid == sScannerDataGuid)
                    {
                        ScannerData = data;
                        break;
                    }
                }
            }
            // The progress form is closed before either error check, so it is already gone on the
            // early returns.
            dCMLoadProgressFrm.Hide();
            dCMLoadProgressFrm.Dispose();
            dCMLoadProgressFrm = null;

            if (ScannerData == null)
            {
                structure.Structure.ProcessInfo(ProcessInfoType.eError, "Couldn't find any ScannerData!");
                Cursor.Current = oldCursor;
                return;
            }

            if (ROUTE == null)
            {
                structure.Structure.ProcessInfo(ProcessInfoType.eError, "Refline is not existing!");
                Cursor.Current = oldCursor;
                return;
            }

            // remember if the initial from- and tochainage were set
            bool bFCExists = false;
            bool bTCExists = false;

            DCMLoadProgressForm WaitFrm = new DCMLoadProgressForm();
            WaitFrm.LblStatusMessage.Visible = false;
            WaitFrm.PrgShow.Visible = false;
            WaitFrm.Text = PriveLia.RockSupport.Properties.Resource.CaptionImportingScannerData;
            WaitFrm.Show(); 
            List<KeyValuePair<String, String>> properties = new List<KeyValuePair<String, String>>();
            // Existing task properties decide which chainages may be overwritten later. An end
            // counts as set only if its value parses as an invariant-culture float, so "12.5"
            // counts, while "12,5" or an empty value does not and will be replaced.
            structure.Structure.GetTaskDefinitionProperties(sScannerDataGuid, properties);
            foreach (KeyValuePair<String, String> entry in properties)
            {
                if (entry.Key == "FromChainage")
                {
                    double chainage;
                    if (double.TryParse(entry.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out chainage))
                    {
                        bFCExists = true;
                    }
                }
                else if (entry.Key == "ToChainage")
                {
                    double chainage;
                    if (double.TryParse(entry.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out chainage))
                    {
                        bTCExists = true;
                    }
                }
            }

            // create our data node
            String directoryPath = String.Format("{0}{1}{2}{3}", structure.Structure.GetCurrentModelPath(), "{", DecodeBase64GUID(sScannerDataGuid), "}");
            // The folder path is the model path with the decoded task GUID in braces appended
            // directly, with no separator added.
            Directory.CreateDirectory(directoryPath);//create Directory if does not exist

            // If ResultFileName has no file-name part (null, blank, or ending in a separator), it
            // defaults to <folder>\<ScannerName>.d3d. A name that is already present is kept
            // unchanged.
            if (String.IsNullOrWhiteSpace(Path.GetFileName(ScannerData.ResultFileName)))
            {
                ScannerData.ResultFileName = (String.Format(@"{0}\{1}.d3d", directoryPath, ScannerData.ScannerName));
            }

            // Format Manager for triangulation
            var manager = new FormatCommandManager();
            // Scripts are looked up in the same folder that receives the result file. The manager
            // is configured before doTriangulate uses it.
            manager.ScriptsRoot = directoryPath;

            // Register local tasks
            TunnelFormatManagerConfigurator.InitManager(manager);

            // doTriangulate()
            int triangleCount = TriangulateScannerData.doTriangulate(ScannerData, manager);
            Cursor.Current = oldCursor;

            WaitFrm.Hide();
            WaitFrm.Dispose();
            WaitFrm = null;
            if (triangleCount > 0)
            {
                Byte curAlpha = ScannerData.PointsColor.A;
                Byte curRed = ScannerData.PointsColor.R;
                Byte curGreen = ScannerData.PointsColor.G;
                Byte curBlue = ScannerData.PointsColor.B;
                ScannerData.PointsColor = Color.FromArgb(curAlpha, curRed, curGreen, curBlue);

                curAlpha = ScannerData.SectionColor.A;
                curRed = ScannerData.SectionColor.R;
                curGreen = ScannerData.SectionColor.G;
                curBlue = ScannerData.SectionColor.B;
                ScannerData.SectionColor = Color.FromArgb(curAlpha, curRed, curGreen, curBlue);

                String returnValue = (String.Format(PriveLia.RockSupport.Properties.Resource.Message_CreatingTinSuceeded, triangleCount));
                // The output file is attached to the task as "OutputFile" only when triangulation
                // succeeded.
                structure.Structure.SetTaskAttachment(sScannerDataGuid, "OutputFile", ScannerData.ResultFileName);          
                
                // Chainages measured from the points fill only the ends that were not already set
                // on the task. They are written back in invariant culture, so the parse above
                // accepts them next time. If both ends were already set, an empty list is passed.
                double fromChainage = ScannerData.FindFromChainageOfPoints();
                double toChainage = ScannerData.FindToChainageOfPoints();
                List<KeyValuePair<String, String>> values = new List<KeyValuePair<String, String>>();
                if (!bFCExists)
                {
                    ScannerData.FromChainage = fromChainage;
                    values.Add(new KeyValuePair<String, String>("FromChainage", String.Format(System.Globalization.CultureInfo.InvariantCulture.NumberFormat, "{0}", fromChainage)));
                }
                if (!bTCExists)
                {
                    ScannerData.ToChainage = toChainage;
                    values.Add(new KeyValuePair<String, String>("ToChainage", String.Format(System.Globalization.CultureInfo.InvariantCulture.NumberFormat, "{0}", toChainage)));
                }
                structure.Structure.SetTaskDefinitionProperties(sScannerDataGuid, values);

                // Show list of input files used
                foreach (structure.FileScriptPair p in ScannerData.GetAllInputFiles())
                {
                    // For each input file, one line naming the file and its script is appended to
                    // the success message.
                    returnValue += String.Format(PriveLia.RockSupport.Properties.Resource.Message_CreatingTinInputFiles, Path.GetFileName(p.FileName), p.ScriptName);
                }
                structure.Structure.ProcessInfo(ProcessInfoType.eMessage, returnValue);
                // The structure is written out after the task attachment and properties have been
                // updated.
                w.WriteXML("");
            }
            else
            {
                // Each listed ErrorCode fills in its own detail text. Any other code keeps the
                // generic failure message with an empty detail.
                String errorMessage = String.Format(PriveLia.RockSupport.Properties.Resource.ErrorMessage_CreatingTinFailed, "");
                switch (triangleCount)
                {
                    case (int)ErrorCode.NO_CONTENT:
                        errorMessage = String.Format(PriveLia.RockSupport.Properties.Resource.ErrorMessage_CreatingTinFailed, PriveLia.RockSupport.Properties.Resource.ErrorMessage_NoData);
                        break;
                    case (int)ErrorCode.NO_FILENAME:
                        errorMessage = String.Format(PriveLia.RockSupport.Properties.Resource.ErrorMessage_CreatingTinFailed, PriveLia.RockSupport.Properties.Resource.ErrorMessage_NoOutputFileName);
                        break;
                    case (int)ErrorCode.NO_DIRECTORY:
                        errorMessage = String.Format(PriveLia.RockSupport.Properties.Resource.ErrorMessage_CreatingTinFailed, PriveLia.RockSupport.Properties.Resource.ErrorMessage_NoFolder);
                        break;
                    case (int)ErrorCode.NO_INPUT:
                        errorMessage = String.Format(PriveLia.RockSupport.Properties.Resource.ErrorMessage_CreatingTinFailed, PriveLia.RockSupport.Properties.Resource.ErrorMessage_NoInput);
                        break;
                    case (int)ErrorCode.DO_BUILDROAD:
                        errorMessage = String.Format(PriveLia.RockSupport.Properties.Resource.ErrorMessage_CreatingTinFailed, PriveLia.RockSupport.Properties.Resource.ErrorMessage_DoBuildRoad);
                        break;

                    default:
                        break;
                }

                structure.Structure.ProcessInfo(ProcessInfoType.eError, errorMessage);
            }
            // Unlike the editor paths, this method does not dispose the structure; it stays
            // referenced as GlobalData's current structure.
            System.GC.Collect();
        }

		/// <summary>
		/// Shows a warning when the first entry of lErrorChg is the double.MaxValue marker, then
		/// removes that marker and leaves the other entries in place. The first entry must be a
		/// boxed double, otherwise the cast throws; later entries are never examined.
		/// </summary>
		public static void WarnAboutTunnelExtent(ArrayList lErrorChg, structure.StructurePaths paths)
        {
            StringBuilder sError = new StringBuilder();
            if ((double)lErrorChg[0] == double.MaxValue)
            {
                MessageBox.Show("Warning: One or more tunnel elements were outside the valid chainage range defined by the road. " +
                    "Such elements have been truncated or entirely removed as appropriate.\r\n\r\n" +
                    "Note that saving the project will cause any such truncations and/or removals to become permanent.",
                     "Element(s) range error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // ArrayList.Remove compares by value and removes the first match only, so this
                // removes exactly the marker that sits at index 0.
                lErrorChg.Remove((double)double.MaxValue);
            }
        }

        //
        // structure-based GUID conversion from base64 into Guid
        //
        static string DecodeBase64GUID(String base64GUID)
        {
            // Any input that does not decode to exactly 16 bytes leaves the default string in
            // place. FromBase64String throws on invalid base64, the Guid constructor throws on any
            // other length, and both exceptions are caught. A padded 24-character base64 string
            // decodes to the 16 bytes required. The result uses the hyphenated form without
            // braces, and the caller adds the braces.
            String guid = Guid.Empty.ToString();

            if (String.IsNullOrEmpty(base64GUID))
            {
                return guid;
            }

            try
            {
                byte[] b = System.Convert.FromBase64String(base64GUID);
                if (b.Length > 0)
                {
                    Guid gd = new Guid(b);
                    guid = gd.ToString();
                }
            }
            catch (Exception)
            {
                // do nothing
            }
            return guid;
        }


    }
}
