/*
 * Fills a FormatCommandManager with default file types, format commands and text format scripts,
 * in that order. Scripts live under a per-user folder. When the manager has no scripts root yet,
 * that folder is set as the root and seeded from the application's copy of the default scripts,
 * without overwriting files the user already has. The manager's script list is then cleared and
 * read again from disk.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Novapoint.Environment.Wrapper;
using PriveLiaClassLibrary;

namespace PriveLiaClassLibrary.PointCloudImport
{
  /// <summary>
  /// Helper class initializing a TunnelFormatManager with default settings
  /// </summary>
  public class TunnelFormatManagerConfigurator
  {
    /// <summary>
    /// This method sets up a completely configured format manager
    /// </summary>
    /// <param name="formatManager">manager to configure</param>
    public static void InitManager(FormatCommandManager formatManager)
    {
      // A null manager is ignored rather than raising an error.
      if (formatManager == null)
      {
        return;
      }

      InitSupportedFileFormats(formatManager);
      InitFormatCommands(formatManager);
      InitFormatScripts(formatManager);
    }

    private static void InitFormatCommands(FormatCommandManager formatManager)
    {
      FormatCommandInitializer.InitializeCommands(formatManager);
    }

    private static void InitFormatScripts(FormatCommandManager formatManager)
    {
      // Seeding happens only when no ScriptsRoot was set; a root set by the caller is used as is
      // and nothing is copied.
      if (string.IsNullOrWhiteSpace(formatManager.ScriptsRoot))
      {
        string locPath = "\\Tunnel\\Config\\TextFormatScripts";

        string sourcePath = NpEnviro.GetAppPath();
        string destinationPath = NpEnviro.GetUserDataPath();

        formatManager.ScriptsRoot = ScriptsRootLocation;

        DoCopy(sourcePath + locPath, destinationPath + locPath);
      }

      // Clearing first makes a repeated call reload the scripts instead of appending the same ones
      // again.
      formatManager.Scripts.Clear();
      formatManager.ReadScripts();
    }


    /// <summary>
    /// Copies only the top-level files of the source folder, not subfolders. A file already at the
    /// destination is kept, and a copy that throws is skipped so the remaining files are still
    /// tried.
    /// </summary>
    static void DoCopy(string sSourcePath, string sDestinationPath)
    {
      // Get information about the source directory
      DirectoryInfo dir = new DirectoryInfo(sSourcePath);

      // Check if the source directory exists
      if (!dir.Exists)
      {
        return;
      }

      // Get the files in the source directory and copy to the destination directory
      foreach (FileInfo file in dir.GetFiles())
      {
        string sTargetFilePath = file.FullName;
        string sDestFile = sDestinationPath + "\\" + file.Name;

        if (!File.Exists(sDestFile))
        {
          try
          {
            file.CopyTo(sDestFile, false);
          }
          catch (Exception e)
          { e.GetType(); }
        }
      }
    }

    /// <summary>
    /// Gets path to directory where scripts are saved.
    /// </summary>
    public static string ScriptsRootLocation
    {
      get
      {
        // Same relative path as in InitFormatScripts, so the seeded folder and the scripts root
        // are the same directory.
        string locPath = "\\Tunnel\\Config\\TextFormatScripts";

        string path = NpEnviro.GetUserDataPath() + locPath;
        return path;
      }
    }

    private static void InitSupportedFileFormats(FormatCommandManager formatManager)
    {
      // The entries are added in this order, with the catch-all ".*" last.
      FileTypeDescription type1 = new FileTypeDescription("Text", ".txt");
      FileTypeDescription type2 = new FileTypeDescription("KOF files", ".kof");
      FileTypeDescription type3 = new FileTypeDescription("PXY files", ".pxy");
      FileTypeDescription type4 = new FileTypeDescription("Ascii-format from Amberg/Leidca", ".ascii");
      FileTypeDescription type5 = new FileTypeDescription("SCANNER data AMV, Atlas, Tamrock", ".amv");
      FileTypeDescription type6 = new FileTypeDescription("Point cloud", ".pts");
      FileTypeDescription type7 = new FileTypeDescription("All files", ".*");

      formatManager.SupportedFileFormats.Add(type1);
      formatManager.SupportedFileFormats.Add(type2);
      formatManager.SupportedFileFormats.Add(type3);
      formatManager.SupportedFileFormats.Add(type4);
      formatManager.SupportedFileFormats.Add(type5);
      formatManager.SupportedFileFormats.Add(type6);
      formatManager.SupportedFileFormats.Add(type7);
    }
  }

}
