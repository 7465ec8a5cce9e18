/*
 * Defines the read/write choice and a progress worker that runs it over a list of ScannedData.
 * Reading turns each item's raw input files into points by running every file through its named
 * FormatScript and a converter. It then hands the combined points to the item and loads the item's
 * saved triangle result file. Writing saves each item's triangle result. Progress text goes to the
 * base class's Callback, and files that could not be found or loaded are gathered in MissingFiles
 * for the caller to read after Execute returns.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using structure;
using PriveLiaClassLibrary.Interfaces;
using PriveLiaClassLibrary.Properties;
using System.IO;
using System.Threading;
using Novapoint.Environment.Wrapper;
using System.Globalization;
using System;
using System.Security;

namespace PriveLiaClassLibrary.PointCloudImport
{
  /// <summary>
  /// Process that can be executed.
  /// </summary>
  public enum PointCloudProcess
  {
    /// <summary>
    /// read process.
    /// </summary>
    Read = 0,

    /// <summary>
    /// write process.
    /// </summary>
    Write = 1,

    // The same processes under the names the main window uses.
    OPEN = Read,
    SAVE = Write
  }
  /// <summary>
  /// Progress worker class.
  /// </summary>
  public class PointCloudProgressWorker : ProgressWorkerBase
  {
    List<ScannedData> m_ScannedData;

    FormatCommandManager m_FormatManager;

    /// <summary>
    /// Chosen once in the constructor; Execute runs only that process.
    /// </summary>
    PointCloudProcess m_Process;

    /// <summary>
    /// Refilled by each read run; a write run leaves it as it is.
    /// </summary>
    Collection<string> m_MissingFiles = new Collection<string>();

    /// <summary>
    /// Initialize.
    /// </summary>
    /// <param name="scannedData">Data to read.</param>
    /// <param name="formatManager">format manager</param>
    /// <param name="process">process to execute</param>
    public PointCloudProgressWorker(List<ScannedData> scannedData, FormatCommandManager formatManager, PointCloudProcess process)
    {
      m_ScannedData = scannedData;

      m_FormatManager = formatManager;

      m_Process = process;
    }

    /// <summary>
    /// Execute wanted process.
    /// </summary>
    public override void Execute()
    {
      // Any value other than Read or Write does nothing; OPEN and SAVE share those values and so
      // take the same branches.
      switch (m_Process)
      {
        case PointCloudProcess.Read:
          ExecuteRead();
          break;
        case PointCloudProcess.Write:
          ExecuteWrite();
          break;
      }
    }


    /// <summary>
    /// Execute reading process.
    /// </summary>
    private void ExecuteRead()
    {
      // The worker thread gets the application's UI culture so the localized resource strings
      // below match it; an empty name or a culture that fails to construct leaves the thread's
      // culture unchanged.
      string localeculturename = NpEnviro.GetUICultureName();
      if(localeculturename != "")
      {
        try
        {
          System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(localeculturename);
        }
        catch (Exception ex)
        { Type t = ex.GetType(); }
      }
      
      if (m_ScannedData == null)
      {
        return;
      }
      // Cleared only after the null check, so a null list leaves the previous run's entries in
      // place.
      m_MissingFiles.Clear();

      Callback.Message = string.Format(Resources.strReadingDataFromTriangleResultFiles, m_ScannedData.Count);

      foreach (ScannedData data in m_ScannedData)
      {
        Collection<structure.FileScriptPair> allfiles = data.GetAllInputFiles();

        // Points from all input files of one item are pooled here and handed over in one call.
        List<CVector3d> points = new List<CVector3d>();

        for (int i = 0; i < allfiles.Count; i++)
        {
          structure.FileScriptPair pair = allfiles[i];

          // An input whose script name is not found is skipped and is not recorded in
          // MissingFiles.
          FormatScript script = m_FormatManager.FindScriptByName(pair.ScriptName);
          if (script != null)
          {
            Callback.Message = string.Format(Resources.strReadingFile, pair.FileName);
            FileReader reader = new FileReader();
            if (File.Exists(pair.FileName))
            {
              reader.Open(pair.FileName);

              FileContent origcontent = new FileContent(reader.Read());
              // Execute works on its own copy, so the script's commands never change origcontent.
              FileContent newcontent = script.Execute(origcontent);

              Callback.Message = string.Format(Resources.strConvertingFile_X_UsingScript_Y, pair.FileName, pair.ScriptName);

              FileContentToPointCloudConverter converter = new FileContentToPointCloudConverter();
              List<CVector3d> temppoints = converter.Convert(newcontent);
              if (temppoints.Count > 0)
              {
                points.AddRange(temppoints);
              }
            }
            else
            {
              m_MissingFiles.Add(pair.FileName);
            }
          }
          else
          {
            string error = string.Format(Resources.strErrCanNotFindScriptFileExtended, pair.ScriptName, pair.FileName, data.ScannerName) + "\n" + TunnelFormatManagerConfigurator.ScriptsRootLocation; error = error.Replace((char)164, (char)10);
          }
        }

        // Any previous TIN is cleared before the new points are set.
        data.ClearTIN();
        int ret = data.SetScannedPoints(points);
        // A negative result shows an error box with the code appended; -10 gets the processing
        // message and caption, any other negative value the triangulation ones.
        if (ret < 0)
        {
          if (ret == -10)
            System.Windows.Forms.MessageBox.Show(Resources.strErrorWhenProcessingScannerPoints + ret.ToString() + ")", Resources.strErrScannerPointsCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
          else
            System.Windows.Forms.MessageBox.Show(Resources.strErrorWhenTriangulatingScannerPoints + ret.ToString() + ")", Resources.strErrTriangulationCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        Callback.Message = string.Format(Resources.strReadingFile, data.ResultFileName);
        if (File.Exists(data.ResultFileName))
        {
          // A result file that exists but fails to load is reported as missing too.
          bool success = data.LoadTIN(data.ResultFileName);
          if (!success)
          {
            m_MissingFiles.Add(data.ResultFileName);
          }
        }
        else if (data.TriangulationPerformed)
        {
          // An absent result file counts as missing only when triangulation was performed for the
          // item.
          m_MissingFiles.Add(data.ResultFileName);
        }
      }
    }

    /// <summary>
    /// Execute writing process.
    /// </summary>
    private void ExecuteWrite()
    {
      if (m_ScannedData == null)
      {
        return;
      }

      Callback.Message = string.Format(@"Writing data to {0} triangle result files.", m_ScannedData.Count);

      foreach (ScannedData data in m_ScannedData)
      {
        Callback.Message = string.Format("Writing file: {0}", data.ResultFileName);
        // Each item's TIN is saved to its result path; failures here are not collected in
        // MissingFiles.
        data.SaveTIN(data.ResultFileName);
      }
    }

    /// <summary>
    /// Files that can't be read.
    /// </summary>
    public Collection<string> MissingFiles
    {
      get
      {
        return m_MissingFiles;
      }
    }
  }
}
