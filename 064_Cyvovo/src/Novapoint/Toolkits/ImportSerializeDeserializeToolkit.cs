/*
 * Moves import-task settings between option objects and an ImportProcessTaskSerializer, using
 * matched Serialize and Deserialize methods. Serialize methods copy values from
 * OpenFileToolOptions, ReadOptionsBase and related tool options onto serializer properties. Lists
 * are flattened into semicolon-joined strings or JSON. Deserialize methods read those properties
 * back by splitting strings, parsing JSON and, for conversion files, resolving paths against the
 * file system and the project rule folders. The serializer is the only thing a pair shares, so the
 * format one half writes must be exactly what the other half parses, such as the "?0"/"?1" flag on
 * conversion file names; nothing is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Cyvovo.Core.Application;
using Cyvovo.Core.Collections;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Core.Log;
using Cyvovo.Core.Math;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UnitTransformationWrapper;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Novapoint.Core.Toolkits;

namespace Cyvovo.Novapoint.Toolkits
{
  /// <summary>
  /// Every member is static, and each method reads or writes only the serializer and options
  /// objects passed to it. Many Serialize methods throw ArgumentNullException on null arguments,
  /// while Deserialize methods that check their arguments return silently instead.
  /// </summary>
  public class ImportSerializeDeserializeToolkit
  {
    /// <summary>
    /// Separates entries in a serialized name list and is trimmed from both ends of filename lists,
    /// so a name that itself contains this character will not round-trip.
    /// </summary>
    private const char FilenameSeparator = ';';
    /// <summary>
    /// String form of the separator, used with ordinal IndexOf when splitting lists back apart.
    /// </summary>
    private const string FilenameSeparatorStr = ";";
    /// <summary>
    /// Separates a conversion file name from its one-digit folder flag, for example "road.xml?1".
    /// </summary>
    private const char ConversionFileSeparator = '?';

    /// <summary>
    /// Only the first entry of Filenames decides which of three forms is written: a single URL in
    /// Url, the archive name in FileNames for zipped imports, or all names joined by the separator
    /// in FileNames. Filenames must therefore hold at least one entry.
    /// </summary>
    public static void SerializeFilenames(ImportProcessTaskSerializer serializer, OpenFileToolOptions options)
    {
      if (serializer == null)
      {
        throw new ArgumentNullException("serializer");
      }
      if (options == null)
      {
        throw new ArgumentNullException("options");
      }

      bool isWebLink;
      // Relative paths fail TryCreate with UriKind.Absolute, and an absolute local path such as
      // "C:\data\model.xml" parses with the "file" scheme, so both count as not being web links.
      if (Uri.TryCreate(options.Filenames[0], UriKind.Absolute, out Uri uri))
      {
        isWebLink = uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
      }
      else
      {
        isWebLink = false;
      }

      // When the first entry is a URL, any further entries are not stored.
      if (isWebLink)
      {
        serializer.Url = options.Filenames[0];
      }
      else if (options.IsZipped)
      {
        // For a zipped import only the archive name is kept, not the names of the files inside it.
        serializer.FileNames = options.ZipFilename;
      }
      else
      {
        StringBuilder stringBuilder = new StringBuilder();
        foreach (string fileName in options.Filenames)
        {
          // Connection and feature-service imports keep only the last path segment, so
          // "C:\tmp\a.gml" becomes "a.gml"; plain file imports keep the full path.
          if (options.ImportFromConnection || options.IsFeatureService)
          {
            stringBuilder.Append(Path.GetFileName(fileName) + FilenameSeparator);
          }
          else
          {
            stringBuilder.Append(fileName + FilenameSeparator);
          }
        }

        string filenames = stringBuilder.ToString();

        if (!string.IsNullOrEmpty(filenames))
        {
          // Trim removes the separator appended after the last name, so "a.gml;b.gml;" is stored
          // as "a.gml;b.gml"; separators at the start of the first name or end of the last are
          // stripped as well.
          serializer.FileNames = filenames.Trim(FilenameSeparator);
        }
      }
    }

    /// <summary>
    /// Single-name variant of the method above: it has the same URL detection but no zip branch. A
    /// null or empty name leaves the serializer untouched instead of throwing.
    /// </summary>
    public static void SerializeFilenames(ImportProcessTaskSerializer serializer, string fullFileName, bool importFromConnection)
    {
      if (serializer == null)
      {
        throw new ArgumentNullException("serializer");
      }

      if (string.IsNullOrEmpty(fullFileName))
      {
        return;
      }

      bool isWebLink;
      if (Uri.TryCreate(fullFileName, UriKind.Absolute, out Uri uri))
      {
        isWebLink = uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
      }
      else
      {
        isWebLink = false;
      }

      if (isWebLink)
      {
        serializer.Url = fullFileName;
      }
      else
      {
        StringBuilder stringBuilder = new StringBuilder();
        // As with the options-based overload, the connection flag decides whether the directory
        // part is dropped.
        if (importFromConnection)
        {
          stringBuilder.Append(Path.GetFileName(fullFileName) + FilenameSeparator);
        }
        else
        {
          stringBuilder.Append(fullFileName + FilenameSeparator);
        }

        string filenames = stringBuilder.ToString();

        if (!string.IsNullOrEmpty(filenames))
        {
          // Because only one name was appended, the result is that name without the trailing
          // separator.
          serializer.FileNames = filenames.Trim(FilenameSeparator);
        }
      }
    }

    /// <summary>
    /// Joins the bare file names, with their directories dropped, using the separator and no
    /// trailing separator, so {"C:\a\x.gml", "D:\y.gml"} gives "x.gml;y.gml". An empty collection
    /// gives an empty string.
    /// </summary>
    public static string SerializeFilenames(Collection<string> fileNameCollection)
    {
      if (fileNameCollection.Count == 0)
      {
        return string.Empty;
      }

      StringBuilder stringBuilder = new StringBuilder();
      foreach (string sFile in fileNameCollection)
      {
        stringBuilder.Append(Path.GetFileName(sFile) + FilenameSeparator);
      }

      string filenames = stringBuilder.ToString();

      if (!string.IsNullOrEmpty(filenames))
      {
        return filenames.Trim(FilenameSeparator);
      }
      return string.Empty;
    }

    /// <summary>
    /// Appends to options.Filenames rather than replacing it. When FileNames is null, it falls back
    /// to the single name held in Url.
    /// </summary>
    public static void DeserializeFilenames(ImportProcessTaskSerializer serializer, OpenFileToolOptions options)
    {
      if (serializer == null || options == null)
      {
        return;
      }

      string sSerializedFilenames = serializer.FileNames;
      if (sSerializedFilenames != null)
      {
        while (sSerializedFilenames.Length > 0)
        {
          // Takes the text before the first separator and continues with the rest until nothing
          // remains, so "a;;b" yields "a", an empty piece and "b".
          int iIndex = sSerializedFilenames.IndexOf(FilenameSeparatorStr, StringComparison.Ordinal);
          string sFilename;
          if (iIndex > -1)
          {
            sFilename = sSerializedFilenames.Substring(0, iIndex);
            sSerializedFilenames = sSerializedFilenames.Substring(iIndex + 1);
          }
          else
          {
            sFilename = sSerializedFilenames;
            sSerializedFilenames = string.Empty;
          }

          // Empty pieces from doubled or leading separators are skipped, and RepeatMethod is
          // switched to Replace only when at least one name was added.
          if (sFilename.Length > 0)
          {
            options.Filenames.Add(sFilename);
            options.RepeatMethod = OpenFileToolOptions.ReadRepeatMethod.Replace;
          }
        }
      }
      else
      {
        // Backward compatibility
        string sUrl = serializer.Url;
        // A null, empty or whitespace-only Url adds nothing to Filenames.
        if (!string.IsNullOrWhiteSpace(sUrl))
        {
          // Anything from the first separator onward is dropped, so this path adds at most one
          // name.
          int iIndex = sUrl.IndexOf(FilenameSeparatorStr, StringComparison.Ordinal);
          if (iIndex >= 0)
          {
            sUrl = sUrl.Substring(0, iIndex);
          }
          options.Filenames.Add(sUrl);
        }
      }
    }

    /// <summary>
    /// Uses the same splitting rules as the options-based overload, but returns a new collection
    /// and does not resolve paths; null or empty input gives an empty collection. For example,
    /// "x.gml;y.gml" gives two entries.
    /// </summary>
    public static Collection<string> DeserializeFilenames(string fileNames)
    {
      Collection<string> filenameCollection = new Collection<string>();
      while (!string.IsNullOrEmpty(fileNames))
      {
        int iIndex = fileNames.IndexOf(FilenameSeparatorStr, StringComparison.Ordinal);
        string sFilename;
        if (iIndex > -1)
        {
          sFilename = fileNames.Substring(0, iIndex);
          fileNames = fileNames.Substring(iIndex + 1);
        }
        else
        {
          sFilename = fileNames;
          fileNames = string.Empty;
        }

        if (sFilename.Length > 0)
        {
          filenameCollection.Add(sFilename);
        }
      }

      return filenameCollection;
    }

    /// <summary>
    /// A null ConnectedObjects leaves ConnectedObjectPath as it was. Otherwise the elements are
    /// joined into one path that DeserializeConnectedObjects later splits on backslashes.
    /// </summary>
    public static void SerializeConnectedObjects(ImportProcessTaskSerializer serializer, OpenFileToolOptions options)
    {
      if (serializer == null)
      {
        throw new ArgumentNullException("serializer");
      }

      if (options == null)
      {
        throw new ArgumentNullException("options");
      }

      if (options.ConnectedObjects == null)
      {
        return;
      }

      // Path.Combine places the directory separator between elements, so {"Project", "Folder",
      // "Item"} becomes "Project\Folder\Item" on Windows. Elements must not contain a backslash
      // themselves, or they will come back as several elements.
      serializer.ConnectedObjectPath = Path.Combine(options.ConnectedObjects.ToArray());
    }

    /// <summary>
    /// A null provider is not written, so the serializer keeps whatever provider it already held
    /// instead of being cleared.
    /// </summary>
    public static void SerializeConnectedServiceProvider(ImportProcessTaskSerializer serializer, OpenFileToolOptions options)
    {
      if (serializer == null)
      {
        throw new ArgumentNullException("serializer");
      }

      if (options == null)
      {
        throw new ArgumentNullException("options");
      }

      if (options.ConnectedServiceProvider == null)
      {
        return;
      }

      serializer.ConnectedServiceProvider = options.ConnectedServiceProvider;
    }

    /// <summary>
    /// Copies the provider unconditionally, so a null stored value overwrites an existing one on
    /// the options.
    /// </summary>
    public static void DeserializeConnectedServiceProvider(ImportProcessTaskSerializer serializer, OpenFileToolOptions options)
    {
      if (serializer == null || options == null)
      {
        return;
      }

      options.ConnectedServiceProvider = serializer.ConnectedServiceProvider;
    }

    /// <summary>
    /// Copies the repository id as it is, with no null check on the value itself.
    /// </summary>
    public static void SerializeConnectedRepositoryId(ImportProcessTaskSerializer serializer, OpenFileToolOptions options)
    {
      if (serializer == null)
      {
        throw new ArgumentNullException("serializer");
      }

      if (options == null)
      {
        throw new ArgumentNullException("options");
      }

     serializer.ConnectedRepositoryId = options.ConnectedRepositoryId;
    }

    public static void DeserializeConnectedRepositoryId(ImportProcessTaskSerializer serializer, OpenFileToolOptions options)
    {
      if (serializer == null || options == null)
      {
        return;
      }

      options.ConnectedRepositoryId = serializer.ConnectedRepositoryId;
    }

    /// <summary>
    /// A null or empty stored path leaves options.ConnectedObjects unchanged; otherwise the list is
    /// replaced with the path's segments.
    /// </summary>
    public static void DeserializeConnectedObjects(ImportProcessTaskSerializer serializer, OpenFileToolOptions options)
    {
      if (serializer == null || options == null)
      {
        return;
      }

      string connectedObjectPath = serializer.ConnectedObjectPath ?? string.Empty;
      if (connectedObjectPath == string.Empty)
      {
        return;
      }

      // Splitting on backslashes reverses the join done in SerializeConnectedObjects. Consecutive
      // backslashes produce empty elements, and these are kept.
      string[] connectedObjectElements = connectedObjectPath.Split('\\');
      options.ConnectedObjects = new List<string>(connectedObjectElements);
    }

    /// <summary>
    /// When TemplateFilter is null nothing is written, including Format and Version, even if those
    /// are set.
    /// </summary>
    public static void SerializeFileFormat(ImportProcessTaskSerializer serializer, OpenFileToolOptions options)
    {
      if (serializer == null)
      {
        throw new ArgumentNullException("serializer");
      }

      if (options == null)
      {
        throw new ArgumentNullException("options");
      }

      if (options.TemplateFilter == null)
      {
        return;
      }
      
      serializer.Filter = options.TemplateFilter;
      serializer.FileFormat = options.Format;
      serializer.FileFormatVersion = options.Version;
    }

    /// <summary>
    /// Format falls back to Filter when FileFormat is null or empty, so a task that stored only a
    /// filter still gets a Format value.
    /// </summary>
    public static void DeserializeFileFormat(ImportProcessTaskSerializer serializer, OpenFileToolOptions options)
    {
      if (serializer == null || options == null)
      {
        return;
      }

      options.TemplateFilter = serializer.Filter;
      if (!string.IsNullOrEmpty(serializer.FileFormat))
      {
        options.Format = serializer.FileFormat;
      }
      else
      {
        options.Format = serializer.Filter;
      }
      // Version is copied even when FileFormat was missing.
      options.Version = serializer.FileFormatVersion;
    }

    /// <summary>
    /// Copies the flag as it is; the matching Serialize method throws on null arguments, while this
    /// one returns.
    /// </summary>
    public static void DeserializeSplitOption(ImportProcessTaskSerializer serializer, OpenFileToolOptions options)
    {
      if (serializer == null || options == null)
      {
        return;
      }

      options.SplitImportTaskFromTaskTree = serializer.SplitImportTaskFromTaskTree;
    }

    public static void SerializeSplitOption(ImportProcessTaskSerializer serializer, OpenFileToolOptions options)
    {
      if (serializer == null)
      {
        throw new ArgumentNullException("serializer");
      }

      if (options == null)
      {
        throw new ArgumentNullException("options");
      }

      serializer.SplitImportTaskFromTaskTree = options.SplitImportTaskFromTaskTree;
    }

    /// <summary>
    /// Plain copy of the connection flag, which also steers how SerializeFilenames shortens paths.
    /// </summary>
    public static void DeserializeImportFromConnection(ImportProcessTaskSerializer serializer, OpenFileToolOptions options)
    {
      if (serializer == null || options == null)
      {
        return;
      }

      options.ImportFromConnection = serializer.ImportFromConnection;
    }

    public static void SerializeImportFromConnection(ImportProcessTaskSerializer serializer, OpenFileToolOptions options)
    {
      if (serializer == null)
      {
        throw new ArgumentNullException("serializer");
      }

      if (options == null)
      {
        throw new ArgumentNullException("options");
      }

      serializer.ImportFromConnection = options.ImportFromConnection;
    }

    public static void DeserializeConnectedProject(ImportProcessTaskSerializer serializer, OpenFileToolOptions options)
    {
      if (serializer == null || options == null)
      {
        return;
      }

      options.ConnectedProject = serializer.ConnectedProject;
    }

    public static void SerializeConnectedProject(ImportProcessTaskSerializer serializer, OpenFileToolOptions options)
    {
      if (serializer == null)
      {
        throw new ArgumentNullException("serializer");
      }

      if (options == null)
      {
        throw new ArgumentNullException("options");
      }

      serializer.ConnectedProject = options.ConnectedProject;
    }

    /// <summary>
    /// Writes the target CRS from options.CrsData and, when FromCrs is set, the source CRS into the
    /// From-prefixed properties. HasUserDefinedCrs is written even when CrsData is null, but
    /// HasCoordinateTransformation is written only when CrsData is present.
    /// </summary>
    public static void SerializeCrsData(ImportProcessTaskSerializer serializer, OpenFileToolOptions options)
    {
      if (serializer == null)
      {
        throw new ArgumentNullException("serializer");
      }

      if (options == null)
      {
        throw new ArgumentNullException("options");
      }

      if (options.CrsData != null)
      {
        ICrsData crsData = options.CrsData;
        // A zero id is not written, so the serializer keeps whatever id it already held for that
        // axis.
        if (crsData.ProjectedCrsId != 0)
        {
          serializer.ProjectedCrsId = crsData.ProjectedCrsId;
        }
        if (crsData.VerticalCrsId != 0)
        {
          serializer.VerticalCrsId = crsData.VerticalCrsId;
        }
        if (crsData.CompoundCrsId != 0)
        {
          serializer.CompoundCrsId = crsData.CompoundCrsId;
        }

        serializer.CrsLibrary = crsData.Library;
        List<CrsPackage> crsPackages = crsData.CrsPackages;
        // A null or empty package list is not encoded, which leaves CrsPackages at its previous
        // value.
        if (crsPackages != null && crsPackages.Count != 0)
        {
          serializer.CrsPackages = CrsPackage.EncodeAsString(crsPackages);
        }
        serializer.FileModelCRS = crsData.ToString();

        // The transformation flag is stored before FromCrs is checked, so it is written even when
        // no source CRS exists.
        serializer.HasCoordinateTransformation = options.HasCoordinateTransformation;
        if (options.FromCrs != null)
        {
          // The source ids follow the same zero-skipping rule as the target ids above.
          if (options.FromCrs.ProjectedCrsId != 0)
          {
            serializer.FromHorizontal = options.FromCrs.ProjectedCrsId;
          }

          if (options.FromCrs.VerticalCrsId != 0)
          {
            serializer.FromVertical = options.FromCrs.VerticalCrsId;
          }

          if (options.FromCrs.CompoundCrsId != 0)
          {
            serializer.FromCompound = options.FromCrs.CompoundCrsId;
          }

          serializer.FromCrsLibrary = options.FromCrs.Library;
          List<CrsPackage> fromCrsPackages = options.FromCrs.CrsPackages;
          if (fromCrsPackages != null && fromCrsPackages.Count > 0)
          {
            serializer.FromCrsPackages = CrsPackage.EncodeAsString(fromCrsPackages);
          }
          serializer.FromCrs = options.FromCrs.ToString();
        }
      }

      // Stored outside the CrsData check, so it is written even when there is no CRS data.
      serializer.HasUserDefinedCrs = options.HasUserDefinedCrs;
    }

    /// <summary>
    /// A null readOptionsBase leaves the serializer untouched. Otherwise it copies adapter options,
    /// dates, elevation settings, the phase, quality attributes when they are the attribute source,
    /// and re-import settings.
    /// </summary>
    public static void SerializeReadOptions(ImportProcessTaskSerializer serializer, ReadOptionsBase readOptionsBase)
    {
      if (serializer == null)
      {
        throw new ArgumentNullException("serializer");
      }
      if (readOptionsBase == null)
      {
        return;
      }

      serializer.AdapterOptions = readOptionsBase.SerializedAdapterSpecificOptions;
      serializer.FeatureExistance = readOptionsBase.FeatureExistance;
      serializer.StartDate = readOptionsBase.StartDate;
      serializer.EndDate = readOptionsBase.EndDate;
      serializer.IsEndDateSet = readOptionsBase.IsEndDateSet;
      if (readOptionsBase.UndefinedElevation != null)
      {
        serializer.UndefinedElevation = readOptionsBase.UndefinedElevation;
      }
      serializer.ElevationDelta = readOptionsBase.ElevationDelta;
      // The phase id is stored as its display value: the first PhasePIDs entry maps to
      // PhaseValueList[0], and any other id maps to PhaseValueList[1]. DeserializeReaderOptions
      // reverses this by comparing against PhaseValueList[0].
      serializer.Phase = readOptionsBase.Phase == LifeCycleStateControl.PhasePIDs[0] ? readOptionsBase.PhaseValueList[0] : readOptionsBase.PhaseValueList[1];

      // Quality attributes are written only when they are the attribute source. Otherwise only the
      // flag is set to false, and the attribute properties keep whatever the serializer already
      // held.
      if (readOptionsBase.AttributeOrign == ReadOptionsBase.AttributeOrigns.FromQualityAttributes)
      {
        serializer.DoSerializeQualityAttributes = true;
        // Convert.ToInt32 narrows the values, so a value outside the int range throws
        // OverflowException. DeserializeReaderOptions widens them back with Convert.ToInt64, so a
        // Medium of 3 is stored as 3 and read back as 3L.
        serializer.Medium = Convert.ToInt32(readOptionsBase.Medium);
        serializer.HeightReference = Convert.ToInt32(readOptionsBase.HeightReference);
        serializer.HorizontalMeasureMethod = Convert.ToInt32(readOptionsBase.HorizontalMeasureMethod);
        // Null accuracies and tolerance are skipped, because Convert.ToInt32 on a null object
        // returns 0, which would turn "not set" into zero.
        if (readOptionsBase.HorizontalAccuracy != null)
        {
          serializer.HorizontalAccuracy = Convert.ToInt32(readOptionsBase.HorizontalAccuracy);
        }
        serializer.Visibility = Convert.ToInt32(readOptionsBase.Visibility);
        serializer.IsVerticalSameAsHorizontal = readOptionsBase.VerticalSameAsHorizontal;
        serializer.VerticalMeasureMethod = Convert.ToInt32(readOptionsBase.VerticalMeasureMethod);
        if (readOptionsBase.VerticalAccuracy != null)
        {
          serializer.VerticalAccuracy = Convert.ToInt32(readOptionsBase.VerticalAccuracy);
        }
        if (readOptionsBase.Tolerance != null)
        {
          serializer.Tolerance = Convert.ToInt32(readOptionsBase.Tolerance);
        }
      }
      else
      {
        serializer.DoSerializeQualityAttributes = false;
      }

      serializer.ReImportMethod = readOptionsBase.ReImportMethod;

      // ReImportOption is dereferenced without a check, so it must be non-null here.
      serializer.MergeAttributePolicy = readOptionsBase.ReImportOption.MergeAttributeMethod;
      serializer.InsertSelectedTasksIntoFolder = readOptionsBase.ReImportOption.InsertSelectedTasksToImportFolder;

    }

    /// <summary>
    /// A null serializer returns early, but readerOptions is used directly and must not be null.
    /// </summary>
    public static void DeserializeReaderOptions(ImportProcessTaskSerializer serializer, ReadOptionsBase readerOptions)
    {
      if (serializer == null)
      {
        return;
      }

      readerOptions.SerializedAdapterSpecificOptions = serializer.AdapterOptions;
      readerOptions.FeatureExistance = serializer.FeatureExistance;

      // The phase value list is loaded only when missing, because the comparison below indexes it.
      if (readerOptions.PhaseValueList == null)
      {
        readerOptions.PhaseValueList = FileHandlingPolicies.ReadPhaseValueList();
      }

      // Only an exact match with the first value restores the first phase id; any other value,
      // including null, gives the second.
      if (serializer.Phase == readerOptions.PhaseValueList[0])
      {
        readerOptions.Phase = LifeCycleStateControl.PhasePIDs[0];
      }
      else
      {
        readerOptions.Phase = LifeCycleStateControl.PhasePIDs[1];
      }

      readerOptions.ReImportMethod = readerOptions.ReImportMethod;

      readerOptions.StartDate = serializer.StartDate;
      readerOptions.EndDate = serializer.EndDate;
      readerOptions.IsEndDateSet = serializer.IsEndDateSet;
      readerOptions.UndefinedElevation = serializer.UndefinedElevation;
      readerOptions.ElevationDelta = serializer.ElevationDelta;

      // All quality fields are read back whatever DoSerializeQualityAttributes says. When they
      // were not written, they carry whatever values the serializer holds.
      readerOptions.Medium = Convert.ToInt64(serializer.Medium);
      readerOptions.HeightReference = Convert.ToInt64(serializer.HeightReference);
      readerOptions.HorizontalMeasureMethod = Convert.ToInt64(serializer.HorizontalMeasureMethod);
      readerOptions.HorizontalAccuracy = ((long?)serializer.HorizontalAccuracy);
      readerOptions.Visibility = Convert.ToInt64(serializer.Visibility);
      readerOptions.VerticalSameAsHorizontal = serializer.IsVerticalSameAsHorizontal;
      readerOptions.VerticalMeasureMethod = Convert.ToInt64(serializer.VerticalMeasureMethod);
      readerOptions.VerticalAccuracy = ((long?)serializer.VerticalAccuracy);
      readerOptions.Tolerance = ((long?)serializer.Tolerance);
      // Restores the attribute source from the flag, reversing the branch in SerializeReadOptions.
      readerOptions.AttributeOrign = (serializer.DoSerializeQualityAttributes ? ReadOptionsBase.AttributeOrigns.FromQualityAttributes : ReadOptionsBase.AttributeOrigns.FromUserOptions);

      readerOptions.ReImportMethod = serializer.ReImportMethod;

      // The re-import method is set on both readerOptions and its ReImportOption so the two agree.
      readerOptions.ReImportOption.ReImportMethod = serializer.ReImportMethod;
      readerOptions.ReImportOption.MergeAttributeMethod = serializer.MergeAttributePolicy;
      readerOptions.ReImportOption.InsertSelectedTasksToImportFolder = serializer.InsertSelectedTasksIntoFolder;
    }

    /// <summary>
    /// Creates CrsData when it is missing, then overwrites ids and library unconditionally, so zero
    /// ids from the serializer replace existing values. It then rebuilds the source CRS, and
    /// rebuilds the user-defined CRS only when that flag is set.
    /// </summary>
    public static void DeserializeCrsData(ImportProcessTaskSerializer serializer, OpenFileToolOptions options)
    {
      if (serializer == null || options == null)
      {
        return;
      }

      if (options.CrsData == null)
      {
        options.CrsData = new CrsData();
      }

      options.CrsData.Library = serializer.CrsLibrary;
      options.CrsData.ProjectedCrsId = serializer.ProjectedCrsId;
      options.CrsData.VerticalCrsId = serializer.VerticalCrsId;
      options.CrsData.CompoundCrsId = serializer.CompoundCrsId;
      // A package decoding failure is logged and swallowed, so the ids and library already
      // assigned stay in place and the rest of the restore continues.
      try
      {
        List<CrsPackage> crsPackages = CrsPackage.DecodeString(serializer.CrsPackages);
        if (crsPackages != null)
        {
          options.CrsData.CrsPackages = crsPackages;
          // The library is filled with "TGL" only when packages were decoded and no library was
          // stored.
          if (string.IsNullOrWhiteSpace(options.CrsData.Library))
          {
            options.CrsData.Library = "TGL";
          }
        }
      }
      catch (Exception e)
      {
        var logger = LogManager.GetLogger(typeof(ImportSerializeDeserializeToolkit));
        logger.Error(e);
      }

      options.HasCoordinateTransformation = serializer.HasCoordinateTransformation;
      // With a transformation, the source CRS is rebuilt from the From-prefixed properties;
      // without one, the source CRS is taken to be the target CRS.
      if (options.HasCoordinateTransformation)
      {
        options.FromCrs = new CrsData { 
          ProjectedCrsId = serializer.FromHorizontal, 
          VerticalCrsId = serializer.FromVertical, 
          CompoundCrsId = serializer.FromCompound,
          Library = serializer.FromCrsLibrary 
        };
        List<CrsPackage> fromCrsPackages = CrsPackage.DecodeString(serializer.FromCrsPackages);
        if (fromCrsPackages != null)
        {
          options.FromCrs.CrsPackages = fromCrsPackages;
          // Unlike the target CRS, the library here is set to "TGL" whenever packages were
          // decoded, replacing the stored FromCrsLibrary.
          options.FromCrs.Library = "TGL";
        }
      }
      else
      {
        options.FromCrs = options.CrsData;
      }

      // When the flag is false, UserDefinedCrsData and HasUserDefinedCrs keep whatever the options
      // already held; they are not reset.
      if (!serializer.HasUserDefinedCrs)
      {
        return;
      }

      // The user-defined CRS is built from the target CRS that was just restored, through the
      // CrsData constructor that takes a CrsData.
      options.UserDefinedCrsData = new CrsData(options.CrsData);
      options.HasUserDefinedCrs = true;

    }

    /// <summary>
    /// Writes two forms of the same list: flagged names in SelectedConversionFile and a JSON array
    /// of locations in SelectedConversionFilesLocation. DeserializeConversionfileNames prefers the
    /// JSON form when it is present.
    /// </summary>
    public static void SerializeConversionfileNames(ImportProcessTaskSerializer serializer, Collection<String> conversionFiles)
    {
      if (serializer == null)
      {
        throw new ArgumentNullException("serializer");
      }
      if (conversionFiles == null)
      {
        throw new ArgumentNullException("conversionFiles");
      }
      serializer.SelectedConversionFile = SerializeConversionfileNames(conversionFiles);
      List<ConversionRuleLocation> conversionFilesLocation = new List<ConversionRuleLocation>();
      foreach (string sFile in conversionFiles)
      {
        ConversionRuleLocation conversionFileLocation = new ConversionRuleLocation(sFile);
        // The category is taken from the file's path before the location is stored.
        conversionFileLocation.ConversionRuleCategory = conversionFileLocation.GetConversionRuleCategoryFromPath(sFile);
        conversionFilesLocation.Add(conversionFileLocation);
      }
      // An empty collection serializes to "[]", which is non-empty and so is the form the
      // deserializer picks.
      serializer.SelectedConversionFilesLocation = JsonConvert.SerializeObject(conversionFilesLocation);
    }

    /// <summary>
    /// Each file becomes its bare name, the '?' separator, a one-digit flag and ';', with the
    /// trailing ';' kept. For example, "D:\rules\road.xml" outside the user conversion folder
    /// becomes "road.xml?0;". An empty collection gives an empty string.
    /// </summary>
    public static string SerializeConversionfileNames(Collection<String> conversionFiles)
    {
      if (conversionFiles == null)
      {
        throw new ArgumentNullException("conversionFiles");
      }

      if (conversionFiles.Count == 0)
      {
        return string.Empty;
      }

      StringBuilder stringBuilder = new StringBuilder();
      foreach (string sFile in conversionFiles)
      {
        FileInfo fi = new FileInfo(sFile);
        string filenameWithFlag = fi.Name;
        // The flag is 1 only when the file's directory string equals the configured user
        // conversion folder exactly. This is an ordinal, case-sensitive comparison, so a
        // difference in case or a trailing backslash counts as outside.
        bool inNovapointBaseFolder = fi.DirectoryName == NovapointConfiguration.GetUserConversionFolder();
        if (!inNovapointBaseFolder)
        {
          filenameWithFlag += ConversionFileSeparator + "0";
        }
        else
        {
          filenameWithFlag += ConversionFileSeparator + "1";
        }

        stringBuilder.Append(filenameWithFlag + FilenameSeparator);
      }

      return stringBuilder.ToString();
    }

    /// <summary>
    /// Appends resolved paths to options.SelectedConversionFiles and logs each file that cannot be
    /// found to the user log. The JSON location list is used when present, and the flagged name
    /// string otherwise.
    /// </summary>
    public static void DeserializeConversionfileNames(ImportProcessTaskSerializer serializer, ConvertModelToolOptions options)
    {
      if (serializer == null || options == null)
      {
        return;
      }

      if (string.IsNullOrEmpty(serializer.SelectedConversionFile) && string.IsNullOrEmpty(serializer.SelectedConversionFilesLocation))
      {
        return;
      }

      if (!string.IsNullOrEmpty(serializer.SelectedConversionFilesLocation))
      {
        // JArray.Parse throws on malformed JSON, and that exception is not caught here.
        List<ConversionRuleLocation> conversionRuleList = (JArray.Parse(serializer.SelectedConversionFilesLocation)).ToObject<List<ConversionRuleLocation>>();
        if (conversionRuleList != null)
        {
          foreach (ConversionRuleLocation conversionRuleLocation in conversionRuleList)
          {
            // The stored path is kept before VerifyOrReplaceFilePath runs, because that call may
            // change or clear FullPathFileName and the original is needed for the error message.
            string reportPath = conversionRuleLocation.FullPathFileName;
            conversionRuleLocation.VerifyOrReplaceFilePath();
            if (!string.IsNullOrEmpty(conversionRuleLocation.FullPathFileName))
            {
              options.SelectedConversionFiles.Add(conversionRuleLocation.FullPathFileName);

            }
            else
            {
              var logger = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
              logger.ErrorFormat(Resources.ConversionFileForReImportNotFound, reportPath);
            }
          }
        }
      }
      else
      {
        string sSerializedFiles = serializer.SelectedConversionFile;
        string sFilename = "";
        bool bInNovapointBaseFolder = false;

        // Splits on the separator the same way DeserializeFilenames does.
        while (sSerializedFiles.Length > 0)
        {
          var iIndex = sSerializedFiles.IndexOf(FilenameSeparatorStr, StringComparison.Ordinal);
          if (iIndex > -1)
          {
            sFilename = sSerializedFiles.Substring(0, iIndex);
            // The flag is recognised only when the piece is long enough and the character two
            // before the separator is '?', so "road.xml?1" gives "road.xml" with the flag set.
            // SerializeConversionfileNames ends every entry with ';', so each entry it writes
            // passes through this branch.
            if ((iIndex > 2) && (sFilename[iIndex - 2] == ConversionFileSeparator))
            {
              bInNovapointBaseFolder = (sFilename[iIndex - 1] == '1');
              sFilename = sFilename.Substring(0, iIndex - 2);
            }
            sSerializedFiles = sSerializedFiles.Substring(iIndex + 1);
          }
          else if (iIndex == -1)
          {
            sFilename = sSerializedFiles;
            sSerializedFiles = "";
          }

          if (!string.IsNullOrEmpty(sFilename))
          {
            string fileName = sFilename;
            // is the file present  in the file system, if yes use it as is
            if (!File.Exists(sFilename))
            {
              var projectRuleFolders = ProjectRuleTaskHelper.GetProjectRuleFolders(ProjectRuleType.ConversionRule);
              sFilename = NovapointConfiguration.GetConversionFileFullPath(sFilename, projectRuleFolders, !bInNovapointBaseFolder);
            }

            // The resolver may return null, so the path is checked for null and existence before
            // it is used.
            if (sFilename != null && File.Exists(sFilename))
            {
              options.SelectedConversionFiles.Add(sFilename);
            }
            else
            {
              var logger = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
              // The message names the resolved path when there is one, and falls back to the name
              // read from the serializer.
              if (sFilename != null)
              {
                logger.ErrorFormat(Resources.ConversionFileForReImportNotFound, sFilename);
              }
              else if (fileName != null)
              {
                logger.ErrorFormat(Resources.ConversionFileForReImportNotFound, fileName);
              }
              else
              {
                logger.Error(Resources.ConversionFileForReImportNotFound);
              }
            }
          }
        }
      }

    }

    /// <summary>
    /// Uses the same parsing and resolution as the serializer overload, but returns a new
    /// collection and logs with the general not-found messages. Null or empty input gives an empty
    /// collection.
    /// </summary>
    public static Collection<string> DeserializeConversionfileNames(string serializedConversionFiles)
    {
      Collection<string> fileNames = new Collection<string>();
      if (string.IsNullOrEmpty(serializedConversionFiles))
      {
        return fileNames;
      }

      string sFilename = "";
      bool bInNovapointBaseFolder = false;
      while (serializedConversionFiles.Length > 0)
      {
        var iIndex = serializedConversionFiles.IndexOf(FilenameSeparatorStr, StringComparison.Ordinal);
        if (iIndex > -1)
        {
          sFilename = serializedConversionFiles.Substring(0, iIndex);
          if ((iIndex > 2) && (sFilename[iIndex - 2] == ConversionFileSeparator))
          {
            bInNovapointBaseFolder = (sFilename[iIndex - 1] == '1');
            sFilename = sFilename.Substring(0, iIndex - 2);
          }
          serializedConversionFiles = serializedConversionFiles.Substring(iIndex + 1);
        }
        else if (iIndex == -1)
        {
          sFilename = serializedConversionFiles;
          serializedConversionFiles = "";
        }

        if (!string.IsNullOrEmpty(sFilename))
        {
          string fileName = sFilename;
          // is the file present  in the file system, if yes use it as is
          if (!File.Exists(sFilename))
          {
            var projectRuleFolders = ProjectRuleTaskHelper.GetProjectRuleFolders(ProjectRuleType.ConversionRule);
            sFilename = NovapointConfiguration.GetConversionFileFullPath(sFilename, projectRuleFolders, !bInNovapointBaseFolder);
          }

          if (sFilename != null && File.Exists(sFilename))
          {
            fileNames.Add(sFilename);
          }
          else
          {
            var logger = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            if (sFilename != null)
            {
              logger.ErrorFormat(Resources.ConversionFileNotFoundGeneral, sFilename);
            }
            else if (fileName != null)
            {
              logger.ErrorFormat(Resources.ConversionFileNotFoundGeneral, fileName);
            }
            else
            {
              logger.Error(Resources.ConversionFileNotFoundText);
            }
          }
        }
      }

      return fileNames;
    }

    /// <summary>
    /// The options' own SerializedAdapterOptions takes precedence over the reader options' copy.
    /// When neither is set, AdapterOptions is left unchanged.
    /// </summary>
    public static void SerializeAdapterOptions(ImportProcessTaskSerializer serializer, OpenFileToolOptions fileOptions)
    {
      if (serializer == null || fileOptions == null)
      {
        return;
      }
      
      if (fileOptions.SerializedAdapterOptions != null)
      {
        serializer.AdapterOptions = fileOptions.SerializedAdapterOptions;
      }
      else if (fileOptions.ReaderOptions != null && fileOptions.ReaderOptions.SerializedAdapterSpecificOptions != null)
      {
        serializer.AdapterOptions = fileOptions.ReaderOptions.SerializedAdapterSpecificOptions;
      }
    }

    public static void DeserializeAdapterOptions(ImportProcessTaskSerializer serializer, OpenFileToolOptions fileOptions)
    {
      if (serializer == null || fileOptions == null)
      {
        return;
      }

      // With no stored adapter options, HasAdapterOptions is left as it was rather than set to
      // false.
      if (serializer.AdapterOptions == null)
      {
        return;
      }

      fileOptions.SerializedAdapterOptions = serializer.AdapterOptions;
      fileOptions.HasAdapterOptions = true;
    }

    /// <summary>
    /// The serializer holds two index-aligned lists, SubToolIds and OptionsForSubTools, where
    /// options[i] belongs to id[i]. Stored options are pushed into existing sub tools when given,
    /// or otherwise only into the SerializedSubToolOptionsFromExtension dictionary.
    /// </summary>
    public static void DeserializeToolOptionsFromExtension(ImportProcessTaskSerializer serializer, OpenFileToolOptions fileOptions, ReadOnlyCollection<ToolBase> subTools)
    {
      if (serializer == null || fileOptions == null)
      {
        return;
      }

      var subToolIds = serializer.SubToolIds;
      var optionsForSubTools = serializer.OptionsForSubTools;

      // With no stored ids and no subTools, execution falls through to the final branch, which
      // resets the dictionary to empty.
      if (subToolIds == null || subToolIds.Count <= 0)
      {
        // if serializer has no sub tools, just delete serialized options of tool of which already exist
        if (subTools != null)
        {
          foreach (var toolBase in subTools)
          {
            // Only ComprehensiveTool instances with serializable options are cleared; other sub
            // tools keep their options.
            if (toolBase is ComprehensiveTool comprehensiveTool && toolBase.Options is ISerializableToolOptions serializableToolOptions)
            {
              serializableToolOptions.SerializedOptions = string.Empty;
            }
          }

          return;
        }
      }
        
      // if tools pipeline already exist in options, than just copy deserialized from tool to options
      if (subTools != null)
      {
        // Ids with no matching sub tool are ignored, and ids beyond the end of the options list
        // get nothing. For example, ids [A, B, C] with options [oA, oB] leave C unchanged.
        var subToolsList = new List<ToolBase>(subTools);        
        for (int i = 0; i < subToolIds.Count; i++)
        {
          if (subToolsList.Any(x => x.ToolID == subToolIds[i]))
          {
            // The dictionary is created lazily and existing entries are kept, with each matched id
            // overwriting only its own entry.
            if (fileOptions.SerializedSubToolOptionsFromExtension == null)
            {
              fileOptions.SerializedSubToolOptionsFromExtension = new Dictionary<string, string>();
            }

            if (optionsForSubTools != null && optionsForSubTools.Count > i)
            {
              fileOptions.SerializedSubToolOptionsFromExtension[subToolIds[i]] = optionsForSubTools[i];
              var toolBase = subToolsList.Find(x => x.ToolID == subToolIds[i]);
              if (toolBase != null)
              {
                if (toolBase.Options is ISerializableToolOptions serializableToolOptions)
                {
                  serializableToolOptions.SerializedOptions = optionsForSubTools[i];
                }
              }
            }
          }
        }
      }
      else
      {
        // Without sub tools the dictionary is replaced, and it is filled only when both lists
        // exist and have the same length; otherwise it stays empty.
        fileOptions.SerializedSubToolOptionsFromExtension = new Dictionary<string, string>();
        if (optionsForSubTools != null 
          && subToolIds != null 
          && optionsForSubTools.Count == subToolIds.Count)
        {
          for (int i = 0; i < subToolIds.Count; i++)
          {
            fileOptions.SerializedSubToolOptionsFromExtension[subToolIds[i]] = optionsForSubTools[i];
          }
        }
      }
    }

    /// <summary>
    /// A null or empty dictionary leaves the serializer lists unchanged.
    /// </summary>
    public static void SerializeToolOptionsFromExtension(ImportProcessTaskSerializer serializer, OpenFileToolOptions fileOptions)
    {
      if (serializer == null || fileOptions == null)
      {
        return;
      }

      if (fileOptions.SerializedSubToolOptionsFromExtension == null || !fileOptions.SerializedSubToolOptionsFromExtension.Any())
      {
        return;
      }

      var toolIds = new List<string>();
      var optionsForTools = new List<string>();
      
      // Key i and value i are added together, keeping the two lists index-aligned as
      // DeserializeToolOptionsFromExtension expects.
      foreach (var options in fileOptions.SerializedSubToolOptionsFromExtension)
      {
        toolIds.Add(options.Key);
        optionsForTools.Add(options.Value);
      }

      serializer.SubToolIds = toolIds;
      serializer.OptionsForSubTools = optionsForTools;
    }

    public static void SerializeEdsMap(ImportProcessTaskSerializer serializer, EDSTaskToolOptions edsTaskOptions)
    {
      if (serializer == null || edsTaskOptions == null)
      {
        return;
      }

      serializer.SelectedEdsTaskId = edsTaskOptions.SelectedEDSTask;
      // The keep flag is reset whenever a task is written, so DeserializeEdsMap will apply the
      // stored id.
      serializer.KeepSelectedEdsTaskId = false;
    }

    public static void DeserializeEdsMap(ImportProcessTaskSerializer serializer, EDSTaskToolOptions edsTaskOptions)
    {
      if (serializer == null || edsTaskOptions == null)
      {
        return;
      }

      // When the keep flag is set, the existing selection on the options is left in place.
      if (!serializer.KeepSelectedEdsTaskId)
      {
        edsTaskOptions.SelectedEDSTask = serializer.SelectedEdsTaskId;
      }
    }

    /// <summary>
    /// Picks the selection to restore: select-all for serializers at OldVersion, the stored query
    /// otherwise, and select-all again when no query was stored. serializer.Version must not be
    /// null, since Equals is called on it.
    /// </summary>
    public static void DeserializeSelection(ImportProcessTaskSerializer serializer, FeatureQueryToolOptions queryOptions)
    {
      if (serializer == null || queryOptions == null)
      {
        return;
      }
      QuadriSelection selection;
      if (serializer.Version.Equals(ImportProcessTaskSerializer.OldVersion))
      {
        selection = new QuadriSelection();
        selection.FeatureQuery.SelectAll = true;
      }
      else
      {
        selection = serializer.SelectionQuery;
        if (selection == null)
        {
          selection = new QuadriSelection();
          selection.FeatureQuery.SelectAll = true;
        }
      }
      // The chosen selection is passed to the existing SelectionQuery through Assign rather than
      // replacing the reference on the options.
      queryOptions.SelectionQuery.Assign(selection);
    }

    public static void SerializeSelection(ImportProcessTaskSerializer serializer, FeatureQueryToolOptions queryOptions)
    {
      if (serializer == null || queryOptions == null)
      {
        return;
      }

      // Stores the options' query object itself on the serializer.
      serializer.SelectionQuery = queryOptions.SelectionQuery;
    }

    /// <summary>
    /// Plain copy; the matching Serialize method throws on null arguments, while this one returns.
    /// </summary>
    public static void DeserializeSelectAllFromFolder(ImportProcessTaskSerializer serializer, OpenFileToolOptions options)
    {
      if (serializer == null || options == null)
      {
        return;
      }

      options.SelectAllFromFolder = serializer.SelectAllFromFolder;
    }

    public static void SerializeSelectAllFromFolder(ImportProcessTaskSerializer serializer, OpenFileToolOptions options)
    {
      if (serializer == null)
      {
        throw new ArgumentNullException("serializer");
      }

      if (options == null)
      {
        throw new ArgumentNullException("options");
      }

      serializer.SelectAllFromFolder = options.SelectAllFromFolder;
    }

    public static void SerializeIsFeatureService(ImportProcessTaskSerializer serializer, OpenFileToolOptions options)
    {
      if (serializer == null)
      {
        throw new ArgumentNullException("serializer");
      }

      if (options == null)
      {
        throw new ArgumentNullException("options");
      }

      serializer.IsFeatureService = options.IsFeatureService;
    }

    public static void DeserializeIsFeatureService(ImportProcessTaskSerializer serializer, OpenFileToolOptions options)
    {
      if (serializer == null || options == null)
      {
        return;
      }

      options.IsFeatureService = serializer.IsFeatureService;
    }

    public static void DeserializeRemoveFeaturesOutsideAoi(ImportProcessTaskSerializer serializer, OpenFileToolOptions options)
    {
      if (serializer == null || options == null)
      {
        return;
      }

      options.RemoveFeaturesOutsideAoi = serializer.RemoveFeaturesOutsideAoi;
    }

    public static void SerializeRemoveFeaturesOutsideAoi(ImportProcessTaskSerializer serializer, OpenFileToolOptions options)
    {
      if (serializer == null)
      {
        throw new ArgumentNullException("serializer");
      }

      if (options == null)
      {
        throw new ArgumentNullException("options");
      }

      serializer.RemoveFeaturesOutsideAoi = options.RemoveFeaturesOutsideAoi;
    }


    /// <summary>
    /// No arguments are checked. A null VersionForFilenames serializes to the JSON text "null",
    /// which reads back as a null list.
    /// </summary>
    public static void SerializeFileVersions(ImportProcessTaskSerializer serializer, OpenFileToolOptions fileOptions)
    {
      serializer.VersionForFiles = JsonConvert.SerializeObject(fileOptions.VersionForFilenames);
    }
    /// <summary>
    /// A single version is wrapped in a one-element list so DeserializeFileVersions can read it,
    /// for example "2.0" becomes ["2.0"].
    /// </summary>
    public static void SerializeFileVersion(ImportProcessTaskSerializer serializer, string version)
    {
      serializer.VersionForFiles = JsonConvert.SerializeObject(new List<string>() { version });
    }

    public static void DeserializeFileVersions(ImportProcessTaskSerializer serializer, OpenFileToolOptions fileOptions)
    {
      // A null stored value leaves VersionForFilenames unchanged.
      if (serializer.VersionForFiles != null)
      {
        fileOptions.VersionForFilenames = JsonConvert.DeserializeObject<List<string>>(serializer.VersionForFiles);
      }
    }

    /// <summary>
    /// Missing reader options or units leave the serializer unchanged. An absent distance or
    /// angular entry falls back to METER or DEGREE.
    /// </summary>
    public static void SerializeUnitOptions(ImportProcessTaskSerializer serializer, OpenFileToolOptions fileOptions)
    {
      if (serializer == null || fileOptions == null || fileOptions.ReaderOptions?.SelectedAdapterUnits == null)
      {
        return;
      }

      if (fileOptions.ReaderOptions.SelectedAdapterUnits.TryGetValue(MeasurementType.Distance, out ValueType distance))
      {
        // The cast unboxes, so the stored value must be a boxed DistanceType, or an
        // InvalidCastException is thrown; the angular cast below has the same requirement.
        serializer.SelectedDistanceUnit = (DistanceType)distance;
      }
      else
      {
        serializer.SelectedDistanceUnit = DistanceType.METER;
      }

      if (fileOptions.ReaderOptions.SelectedAdapterUnits.TryGetValue(MeasurementType.Angular, out ValueType angular))
      {
        serializer.SelectedAngularUnit = (AngularType)angular;
      }
      else
      {
        serializer.SelectedAngularUnit = AngularType.DEGREE;
      }
    }

    public static void DeserializeUnitOptions(ImportProcessTaskSerializer serializer, OpenFileToolOptions fileOptions)
    {
      if (serializer == null || fileOptions == null)
      {
        return;
      }

      // A new dictionary holding both units always replaces SelectedAdapterUnits.
      fileOptions.SelectedAdapterUnits = new Dictionary<MeasurementType, ValueType>()
      {
        {MeasurementType.Distance, serializer.SelectedDistanceUnit},
        {MeasurementType.Angular, serializer.SelectedAngularUnit}
      };

      // The restored units are also handed to ReaderOptions when it exists, so both places hold
      // the same units.
      if (fileOptions.ReaderOptions != null)
      {
        fileOptions.ReaderOptions.SelectedAdapterUnits = fileOptions.SelectedAdapterUnits;
      }
    }

    /// <summary>
    /// A null list leaves ConnectedSelectionIdPaths unchanged. Neither argument is checked for
    /// null, here or in the matching Deserialize method.
    /// </summary>
    public static void SerializeConnectedSelectionIdPathList(ImportProcessTaskSerializer serializer, OpenFileToolOptions fileOptions)
    {
      if (fileOptions.ConnectedSelectionIdPathList != null)
      {
        serializer.ConnectedSelectionIdPaths = JsonConvert.SerializeObject(fileOptions.ConnectedSelectionIdPathList);
      }
    }

    public static void DeserializeConnectedSelectionIdPathList(ImportProcessTaskSerializer serializer, OpenFileToolOptions fileOptions)
    {
      // Only a non-null stored value replaces the list on the options.
      if (serializer.ConnectedSelectionIdPaths != null)
      {
        fileOptions.ConnectedSelectionIdPathList = JsonConvert.DeserializeObject<List<string>>(serializer.ConnectedSelectionIdPaths);
      }
    }

    /// <summary>
    /// The selected file entries are stored as JSON and read back as a list of SelectedFileInfo.
    /// </summary>
    public static void SerializeSelectedFileInfo(ImportProcessTaskSerializer serializer, OpenFileToolOptions fileOptions)
    {
      if (fileOptions.SelectedFilesInfo != null)
      {
        serializer.SelectedFilesInfo = JsonConvert.SerializeObject(fileOptions.SelectedFilesInfo);
      }
    }

    public static void DeserializeSelectedFileInfo(ImportProcessTaskSerializer serializer, OpenFileToolOptions fileOptions)
    {
      if (serializer.SelectedFilesInfo != null)
      {
        fileOptions.SelectedFilesInfo = JsonConvert.DeserializeObject<List<SelectedFileInfo>>(serializer.SelectedFilesInfo);
      }
    }

    /// <summary>
    /// The selected root is stored as JSON and read back as a ConnectedRoot. A null root leaves the
    /// serializer value unchanged.
    /// </summary>
    public static void SerializeSelectedRootInfo(ImportProcessTaskSerializer serializer, OpenFileToolOptions fileOptions)
    {
      if (fileOptions.SelectedRoot != null)
      {
        serializer.SelectedRootInfo = JsonConvert.SerializeObject(fileOptions.SelectedRoot);
      }
    }

    public static void DeserializeSelectedRootInfo(ImportProcessTaskSerializer serializer, OpenFileToolOptions fileOptions)
    {
      if (serializer.SelectedRootInfo != null)
      {
        fileOptions.SelectedRoot = JsonConvert.DeserializeObject<ConnectedRoot>(serializer.SelectedRootInfo);
      }
    }    
  }
}
