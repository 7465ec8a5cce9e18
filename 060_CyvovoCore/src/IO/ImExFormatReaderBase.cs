using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Core.Utils;

namespace Cyvovo.Core.IO
{
	/// <summary>
	/// This is the base for format readers. ImExFormatReaderProxy creates readers through their
	/// parameterless constructor.
	/// </summary>
	public abstract class ImExFormatReaderBase : IDisposable
	{
		private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#region Methods

		/// <summary>
		/// Implements the dispose functionality, needed to support the IDisposable pattern.
		/// </summary>
		/// <remarks>
		/// Accessibility is public to force all derived classes to connect to the IDisposable and IService pattern.
		/// </remarks>
		public abstract void Dispose();

		/// <summary>
		/// Reads the specified options.
		/// </summary>
		/// <param name="options">
		/// The options.
		/// </param>
		/// <exception cref="ImExFileSkippedException">
		/// Is thrown by any ImExFormatReader derived class when it encounters an expected exception, that should not cancel the entire ImEx operation.
		/// </exception>
		/// <exception cref="ImExFileFatalException">
		/// Is thrown by any ImExFormatReader derived class when it encounters a unexpected exception, that should cancel the entire ImEx operation.
		/// </exception>
		/// <returns>
		/// An IObjectSet object.
		/// </returns>
		/// <remarks>
		/// Should be called by exception handled calling code.
		/// </remarks>
		protected abstract IObjectSet OnRead(ImExFormatAdapterOptionsBase options);

		/// <summary>
		/// Driver method for Reader implementations handling client to ImEx (protocol?).
		/// </summary>
		public IObjectSet Read(ImExFormatAdapterOptionsBase options)
		{
			// This wrapper adds no exception handling, so skipped or fatal exceptions thrown by
			// OnRead reach the caller unchanged.
			return OnRead(options);
		}

		/// <summary>
		/// Cleans up the reader after use by calling OnCleanUp.
		/// </summary>
		public void CleanUp()
		{
			OnCleanUp();
		}

		/// <summary>
		/// Indicate if the file is a WKT containing CRS or not
		/// </summary>
		/// <returns>
		/// <list type="table">
		/// <item>
		/// <term>""</term>
		/// <description>File is not a WKT with CRS or not supported</description>
		/// </item>
		/// <item>
		/// <term>WKT</term>
		/// <description>File is WKT CRS definition and this should be provided</description>
		/// </item>
		/// </list>
		/// </returns>
		/// 
		/// <remarks>
		/// Format dependenn in this context
		/// </remarks>
		/// 
		public virtual string HasWKT()
		{
			return "";
		}

		/// <summary>
		/// Attempts to obtain CRS from the specified file prior to reading.
		/// </summary>
		/// <param name="projectedId">
		/// Detected projected CRS
		/// </param>
		/// <param name="verticalId">
		/// Detected vertical CRS
		/// </param>
		/// <param name="file">
		/// The file to read from.
		/// </param>
		/// <returns>
		/// Returns if CRS could and should be set based on the file.
		/// </returns>
		public bool PreReadCrs(ref int projectedId, ref int verticalId, string file)
		{
			// Only a successful pre-read is logged. The ref values come back as the override left
			// them, whether it succeeds or not.
			bool bReturnValue = OnPreReadCrs(ref projectedId, ref verticalId, file);
			if (bReturnValue)
			{
				m_Log.DebugFormat("PreRead CRS from {0} [{1}, {2}]", file, projectedId, verticalId);
			}
			return bReturnValue;
		}

		/// <summary>
		/// Attempts to obtain CRS from the specified file prior to reading.
		/// </summary>
		/// <param name="crs">
		/// Detected CRS
		/// </param>
		/// <param name="file">
		/// The file to read from.
		/// </param>
		/// <returns>
		/// Returns if CRS could and should be set based on the file.
		/// </returns>
		public bool PreReadCrs(ref ICrsData crs, string file)
		{
			bool bReturnValue = OnPreReadCrs(ref crs, file);
			if (bReturnValue)
			{
				// crs is dereferenced only on success, so an override that returns true has to
				// leave crs non-null.
				m_Log.DebugFormat("PreRead CRS from {0} [{1}, {2}]", file, crs.ProjectedCrsId, crs.VerticalCrsId);
			}
			return bReturnValue;
		}

		/// <summary>
		/// Lets the adapter check the format of the specified file prior to reading.
		/// </summary>
		/// <param name="file">
		/// The file to check.
		/// </param>
		/// <returns>
		/// Returns if the file passed the format check.
		/// </returns>
		public bool PreCheckFileFormat(string file)
		{
			bool bReturnValue = OnPreCheckFileFormat(file);
			if (bReturnValue)
			{
				m_Log.DebugFormat("PreCheck file format for {0}", file);
			}
			return bReturnValue;
		}

		/// <summary>
		/// Attempts to obtain file model version from the specified file prior to reading.
		/// </summary>
		/// <param name="file">
		/// The file to read from.
		/// </param>
		/// <param name="supportedVersions">
		/// List of versions supported by the adapter. Available in ReaderOptions.SupportedReaderVersions
		/// </param>
		/// <returns>
		/// String of file version. If version is not set, or cannot be read, empty string is returned.
		/// </returns>
		public string PreReadVersion(string file, List<string> supportedVersions)
		{
			string version = OnPreReadVersion(file, supportedVersions);
			// A null or empty version means no version was found, and it is not logged.
			if (!string.IsNullOrEmpty(version))
			{
				m_Log.DebugFormat("PreReadVersion from {0} [version:{1}]", file, version);
			}
			return version;
		}

		/// <summary>
		/// Attempts to obtain model version and feature catalogue version if available
		/// </summary>
		/// <param name="fileName">
		/// The file to read from.
		/// </param>
		/// <param name="modelVersion">
		/// out parameter for model version
		/// </param>
		/// <param name="featureCatalogueVersion">
		/// out parameter for feature catalogue version
		/// </param>
		public virtual void PreReadModelVersions(string fileName, out Version modelVersion, out Version featureCatalogueVersion)
		{
			// By default both versions are 1.0, whatever the file contains.
			modelVersion = new Version("1.0");
			featureCatalogueVersion = new Version("1.0");
		}
		#endregion Methods
		#region Overridable methods

		/// <summary>
		/// Called by CleanUp; override to release what the reader holds after reading.
		/// </summary>
		protected virtual void OnCleanUp()
		{
		}

		/// <summary>
		/// Attempts to obtain CRS from the specified file prior to reading.
		/// </summary>
		/// <param name="crs">
		/// Detected CRS
		/// </param>
		/// <param name="file">
		/// The file to read from.
		/// </param>
		/// <returns>
		/// Returns if CRS could and should be set based on the file.
		/// </returns>
		protected virtual bool OnPreReadCrs(ref ICrsData crs, string file)
		{
			return false;
		}

		/// <summary>
		/// Attempts to obtain CRS from the specified file prior to reading.
		/// </summary>
		/// <param name="projectedId">
		/// Detected projected CRS
		/// </param>
		/// <param name="verticalId">
		/// Detected vertical CRS
		/// </param>
		/// <param name="file">
		/// The file to read from.
		/// </param>
		/// <returns>
		/// Returns if CRS could and should be set based on the file.
		/// </returns>
		protected virtual bool OnPreReadCrs(ref int projectedId, ref int verticalId, string file)
		{
			return false;
		}

		/// <summary>
		/// Attempts to tell adapter to check file format prior to reading.
		/// </summary>
		/// <param name="file">
		/// The file to check.
		/// </param>
		/// <returns>
		/// Returns if the file passed the format check.
		/// </returns>
		protected virtual bool OnPreCheckFileFormat(string file)
		{
			// The default is false, so without an override every file fails the format check.
			return false;
		}

		/// <summary>
		/// Attempts to obtain file version from the specified file prior to reading.
		/// </summary>
		/// <param name="file">
		/// The file to read from.
		/// </param>
		/// <param name="supportedVersions">
		/// List of versions supported by the adapter. Available in ReaderOptions.SupportedReaderVersions
		/// </param>
		/// <returns>
		/// String of file version, or empty string if not available.
		/// </returns>
		protected virtual string OnPreReadVersion(string file, List<string> supportedVersions)
		{
			return string.Empty;
		}

		#endregion Overridable methods
		#region IImExFormatAdapter pipeline methods and properties

		private IUserLog m_ErrorLogger;

		public IUserLog ErrorLogger
		{
			get
			{
				return m_ErrorLogger;
			}
			set
			{
				m_ErrorLogger = value;
			}
		}

		private ObjectModel m_Model;

		/// <summary>
		/// Model ImEx should read into.
		/// </summary>
		public ObjectModel Model
		{
			get
			{
				return m_Model;
			}
			set
			{
				m_Model = value;
			}
		}

		/// <summary>
		/// Path to the folder holding the external format plugindll.
		/// </summary>
		public string ConfigurationFolder
		{
			get
			{
				// This comes from ImExAdapterManager's plugin folder and is the same for every
				// reader.
				return (ImExAdapterManager.ImportExportPluginFolder);
			}
		}

		#endregion IImExFormatAdapter pipeline methods and properties
	}
}
