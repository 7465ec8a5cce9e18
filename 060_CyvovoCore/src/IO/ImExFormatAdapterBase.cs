using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Model;
using Cyvovo.Core.CoordinateOperations;

namespace Cyvovo.Core.IO
{
	/// <summary>
	/// Defines a base class for all importer/exporter format adapters.
	/// </summary>
	/// <remarks>
	/// Any Cyvovo extension dll that should be able to import or export data to Cyvovo should derive from this abstract base class. 
	/// This abstract class defines method signatures for all methods the ImEx pipeline use to communicate with each importer or exporter format dll.
	/// </remarks>
	public abstract class ImExFormatAdapterBase : IService
	{
		/// <summary>
		/// Every adapter starts with an empty priority, no file size warning limit and no WKT, so
		/// the getters never hand out null before the configuration is applied.
		/// </summary>
		protected ImExFormatAdapterBase()
		{
			FormatPriority = string.Empty;
			FileSizeWarningLimit = 0;
			m_wkt = string.Empty;	
		}

		#region Public properties & membervariables

		/// <summary>
		/// Gets and returns a file dialog filter for the implemented importer/exporter format.
		/// </summary>
		/// <value>
		/// The file dialog filter that should be used from Cyvovo to show, as an example, the file dialog filter for the importer/exporter format.
		/// </value>
		/// <returns>
		/// A file filter for use with OpenFileDialog and SaveFileDialog.
		/// </returns>
		
		public string Filter
		{
			get
			{
				// Each extension is stored without a dot and gets the "*." prefix here, so "txt"
				// and "csv" become "*.txt;*.csv".
				var ff = SupportedExtensions.ConvertAll(str => "*." + str);	// *.txt
				string extList = string.Join(";", ff.ToArray());
				// The filter has the usual "description|pattern" shape, for example "Delimited
				// Text (*.txt;*.csv)|*.txt;*.csv".
				return $"{DisplayName} ({extList})|{extList}";
			}
		}

		/// <summary>
		/// This is built the same way as Filter, but from SupportedExportExtensions, so the import
		/// and export lists can differ.
		/// </summary>
		public string ExportFilter
		{
			get
			{
				var ff = SupportedExportExtensions.ConvertAll(str => "*." + str);	// *.txt
				string extList = string.Join(";", ff.ToArray());
				return $"{DisplayName} ({extList})|{extList}";
			}
		}

		/// <summary>
		/// Only the pattern after the last '|' is checked. Every listed extension must be in
		/// SupportedExtensions, and this comparison is case sensitive, unlike IsExtensionSupported.
		/// </summary>
		public bool IsAllFilterExtensionsSupported(string ffilter)
		{
			int index = ffilter.LastIndexOf('|');
			string substr = ffilter.Substring(index + 1);
			// Removing "*." turns "*.txt;*.csv" into "txt;csv", which matches the format that
			// SupportedExtensions stores.
			string withoutAsterix = substr.Replace("*.", "");
			List<string> exExtensions = withoutAsterix.Split(';').ToList();
			return exExtensions.All(ex => SupportedExtensions.Contains(ex));
		}

		/// <summary>
		/// Indicates whether the external format adapter supports the specified extension.
		/// </summary>
		/// <param name="extension">The extension to check for. Should not include '.'.</param>
		/// <returns>True if one of the supported extensions matches the external format adapters extensions; otherwise false. </returns>
		public virtual bool IsExtensionSupported(string extension)
		{
			string ext = extension;
			// Remove a leading '.'
			//
			if( (ext.Length > 0) && (ext[0]=='.') )
			{
				ext = ext.Substring(1);
			}

			// The comparison ignores case, so "TXT" matches "txt". An empty extension matches only
			// when an empty entry is in the list.
			return SupportedExtensions.Any(supportedExtension => string.Compare(supportedExtension, ext, true)==0);
		}

		/// <summary>
		/// Specifies if it is possible to import multiple files at the same time.
		/// </summary>
		/// <value>
		/// True if multiple selections are allowed; otherwise false.
		/// </value>
		/// <remarks>
		/// The default value of this property in the abstract base class is true (as all importer/exporters classes of Cyvovo (at the date of implementation) supports multiselection).
		/// <para />
		/// This property returns true by default to imply that any implementation of the ImExFormatAdapterBase can override this property to return false, 
		/// if it should not allow multiselection.
		/// </remarks>
		public virtual bool SupportMultiselect
		{
			get
			{
				return true;
			}
		}
		#endregion public properties & membervariables
		#region Called by the ImEx pipeline
		/// <summary>
		/// Gets and returns the format name that should be used as the format name as it should appear in Cyvovo.
		/// </summary>
		/// <value>
		/// For example, the format name of the Cyvovo builtin Delimited Text importer format is "Delimited Text".
		/// </value>
		/// <returns>
		/// The format name as it should appear in Cyvovo.
		/// </returns>
		/// <remarks>
		/// Defaults to SupportedFormatName.
		/// </remarks>
		public virtual string DisplayName
		{
			get
			{
				return SupportedFormatName;
			}
		}

		/// <summary>
		/// Gets and returns the format name as the format name supported by the external format adapter.
		/// </summary>
		/// <returns>
		/// The format name that should be used as the format name as it should appear in Cyvovo.
		/// </returns>
		/// <remarks>
		/// Derived classes need to implement this abstract property.
		/// </remarks>
		public abstract string SupportedFormatName
		{
			get;
		}

		/// <summary>
		/// Gets and returns a list with all extensions supported by the external format adapter.
		/// </summary>
		/// <returns>
		/// A list with all extensions supported by the external format adapter.
		/// </returns>
		/// <remarks>
		/// Derived classes need to implement this abstract property.
		/// </remarks>
		public abstract List<string> SupportedExtensions
		{
			get;
		}

		/// <summary>
		/// Gets and returns a list with all export extensions supported by the external format adapter.
		/// </summary>
		/// <returns>
		/// A list with all export extensions supported by the external format adapter.
		/// </returns>
		/// <remarks>
		/// Derived classes need to implement this abstract property.
		/// </remarks>
		public abstract List<string> SupportedExportExtensions
		{
			get;
		}	

		/// <summary>
		/// Splits a configuration string such as "txt;csv" into separate entries. An empty input
		/// gives a list that holds one empty string.
		/// </summary>
		protected List<string> FormatExtensionsString(string extensions)
		{
			return new List<string>(extensions.Split(';'));
		}

		/// <summary>
		/// Factory method to create an ImExFormatReaderBase object.
		/// </summary>
		/// <remarks>
		/// As all file readers uses threads, each thread must be implemented as a seperate ImExFormatReaderBase (the thread "Factory").
		/// </remarks>
		public virtual ImExFormatReaderBase CreateReader()
		{
			// This returns null when no reader proxy is set or when the proxy cannot resolve its
			// class. Callers have to check for null.
			if (ReaderProxy != null)
			{
				return ReaderProxy.CreateReader();
			}
			return null;
		}

		/// <summary>
		/// Holds the current Reader instance will use when accessing the external format the last time.
		/// </summary>
		public ImExFormatReaderBase CurrentReader { get; set; }

		/// <summary>
		/// Factory method to create an ImExFormatWriterBase object.
		/// </summary>
		/// <remarks>
		/// As all file readers uses threads, each thread must be implemented as a seperate ImExFormatWriterBase (the thread "Factory").
		/// </remarks>
		public virtual ImExFormatWriterBase CreateWriter()
		{
			// This returns null when no writer proxy is set or when the proxy cannot resolve its
			// class. Callers have to check for null.
			if (WriterProxy != null)
			{
				return WriterProxy.CreateWriter();
			}
			return null;
		}

		/// <summary>
		/// Holds the current Writer instance will use when accessing the external format the last time.
		/// </summary>
		public ImExFormatReaderBase CurrentWriter { get; set; }

		/// <summary>
		/// Factory method to create an ImExFormatAdapterOptionsBase object.
		/// </summary>
		/// <remarks>
		/// Each ImExFormatAdapterBase that needs options implements this method on its own.
		/// </remarks>
		public abstract ImExFormatAdapterOptionsBase CreateReaderOptions(string serializedAdapterOptions="");

		/// <summary>
		/// Get adapter options as an XML string.
		///
		/// Implement this method if you need to pass options wich might be a combination of static and dynamic configuration from the ImExFormatAdapterBase object to the font end or Cyvovo.
		/// 
		/// </summary>
		/// <param name="options">
		/// The options object.
		/// </param>
		/// <returns>
		/// A string.
		/// </returns>
		/// <remarks>
		/// Each ImExFormatAdapterBase that needs options implements this method on its own.
		/// </remarks>

		public virtual string OptionsAsXml(ImExFormatAdapterOptionsBase options)
		{
			// By default the options are not serialized. Adapters with options override this
			// method.
			string s = "";
			return s;
		}

		/// <summary>
		/// Holds the recently used options for the external format adapter.
		/// </summary>
		/// <remarks>
		/// The purpose of this property is to be able to compare and handle options from the last job with new incoming jobs.
		/// </remarks>
		public ImExFormatAdapterOptionsBase ReaderOptions { get; set; }

		/// <summary>
		/// Holds the recently used options for the external format adapter.
		/// </summary>
		/// <remarks>
		/// The purpose of this property is to be able to compare and handle options from the last job with new incoming jobs.
		/// </remarks>
		public ImExFormatAdapterOptionsBase WriterOptions { get; set; }

		#endregion Called by the ImEx pipeline

		#region User interaction methods

		/// <summary>
		/// Indicates whether the ImEx pipeline can access a user interface for the external format adapter or not.
		/// </summary>
		/// <returns>
		/// <list type="table">
		/// <item>
		/// <term>0</term>
		/// <description>The external format adapter does not support any form of user interface (basically no options).</description>
		/// </item>
		/// <item>
		/// <term>true</term>
		/// <description>
		/// The implementation of this method should return true when the implementation of the ImExFormatAdapterBase has a method (one or more) returning a user interface,
		/// e.g. the GcsImExFormatAdapter has a method returning an XML dialog, while the ClipboardImExFormatAdapter has not.
		/// </description>
		/// </item>
		/// </list>
		/// </returns>
		/// <remarks>
		/// The value returned by this method, enable/disables the menu item.
		/// <para />
		/// This method returns false by default to imply that any implementation of the ImExFormatAdapterBase can override this method to return true, 
		/// whenever the implementation has options.
		/// </remarks>
		public virtual bool HasReaderUserInterface()
		{
			return false;
		}

		/// <summary>
		/// Indicates whether an input of the given file size is considered a large input volume.
		/// </summary>
		/// <returns>
		/// False by default.
		/// </returns>
		/// <remarks>
		/// Used by Cyvovo and command line front ends
		/// </remarks>
		public virtual bool HasLargeInputVolume(long fileSize)
		{
			return false;
		}

		/// <summary>
		/// Tells Cyvovo if Models should be matched by name
		/// </summary>
		/// <returns>
		/// <list type="table">
		/// <item>
		/// <term>true</term>
		/// <description>
		/// Cyvovo will ask for matching of existing tasks.
		/// </description>
		/// </item>
		/// <item>
		/// <term>false</term>
		/// <description>
		/// Cyvovo will not try to match tasks.								  
		/// </description>
		/// </item>
		/// </list>
		/// </returns>
		/// <remarks>
		/// Used by Cyvovo and command line front ends
		/// </remarks>
		public virtual bool DoMatchTasksByName()
		{
			return true;
		}

		/// <summary>
		/// Indicates whether the adapter's implementation (meaning the adapter) allows to swap the X and Y vectors (EASTING and NORTHING) in the import.
		/// </summary>		
		/// <returns>
		/// True if X and Y may be swapped; otherwise false.
		/// </returns>
		public virtual bool AllowSwitchXY()
		{
			return false;
		}

		///<summary>
		/// Return WKT definition if any.
		///</summary>
		///<returns>
		///	Empty string or WKT definition
		///</returns>
		///
		///<remarks>
		/// Used by Cyvovo and command line front ends
		///</remarks>
		public virtual string OnHasWKT()
		{
			// Returns whatever SetWKT last stored, or the empty string set in the constructor.
			return m_wkt;
		}

		///<summary>
		/// Receive a WKT definition if any.
		///</summary>
		/// <param name="wkt">
		///		A WKT definition
		///</param>
		///
		///<remarks>
		/// Not thread safe
		///</remarks>
		public virtual void SetWKT(string wkt)
		{
			m_wkt = wkt;
		}
		#endregion User interaction methods

		#region ImEx Pipeline GUI user interaction methods

		/// <summary> 
		/// Indicates whether the ImEx pipeline can access a user interface for the external format adapter or not.
		/// </summary>
		/// <returns>
		/// <list type="table">
		/// <item>
		/// <term>0</term>
		/// <description>The external format adapter does not support any form of user interface (basically no export options)</description>
		/// </item>
		/// <item>
		/// <term>true</term>
		/// <description>
		/// The implementation of this method should return true when the implementation of the ImExFormatAdapterBase has a method (one or more) returning a user interface,
		/// e.g. the GcsImExFormatAdapter has a method returning an XML dialog, while the ClipboardImExFormatAdapter has not.
		/// </description>
		/// </item>
		/// </list>
		/// </returns>
		/// <remarks>
		/// The value returned by this method, enable/disables the menu item.
		/// <para />
		/// This method returns false by default to imply that any implementation of the ImExFormatAdapterBase can override this method to return true, 
		/// whenever the implementation has options.
		/// </remarks>
		public virtual bool HasWriterUserInterface()
		{
			return false;
		}

		/// <summary>
		/// Indicates whether the implemented ImEx format adapter has any supported reader versions, meaning input file format versions.
		/// </summary>
		/// <returns>
		/// <list type="table">
		/// <item>
		/// <term>0</term>
		/// <description>No reader versions specified.</description>
		/// </item>
		/// <item>
		/// <term>true</term>
		/// <description>
		/// The implementation of this method should return true when the Reader has versions specified in configuration.
		/// </description>
		/// </item>
		/// </list>
		/// </returns>
		/// <remarks>
		/// The value returned by this method, enables/disables the version menu items.
		/// </remarks>
		public virtual bool HasSupportedReaderVersions()
		{
			return false;
		}

		/// <summary>
		/// Indicates whether the implemented ImEx format adapter has any writer versions, meaning output file format versions.
		/// </summary>
		/// <returns>
		/// <list type="table">
		/// <item>
		/// <term>0</term>
		/// <description>No writer versions specified.</description>
		/// </item>
		/// <item>
		/// <term>true</term>
		/// <description>
		/// The implementation of this method should return true when the writer has versions specified in configuration.
		/// </description>
		/// </item>
		/// </list>
		/// </returns>
		/// <remarks>
		/// The value returned by this method, enables/disables the version menu items.
		/// </remarks>
		public virtual bool HasSupportedWriterVersions()
		{
			return false;
		}

		/// <summary>
		/// Performs the request for the external format adapters user interface.
		/// </summary>
		/// <returns>
		/// <list type="table">
		/// <item>
		/// <term>0</term>
		/// <description>
		///  The external format adapter does not support any user interface (this is the abstract base class return value, that should be overridden with a real implementation).
		/// </description>				
		/// </item>
		/// <item>
		/// <term>false</term>
		/// <description>The user clicked cancel button in the bool based user interface (OK/Cancel for instance). Do not perform any import.</description>
		/// </item>
		/// <item>
		/// <term>true</term>
		/// <description>The user clicked OK button in the bool based user interface (OK/Cancel for instance). Perform the import with the new (or unchanged) options.</description>
		/// </item>
		/// </list>
		/// </returns>
		/// <remarks>
		/// Any derived class that supports a user interface, should implement this method to return it. 
		/// </remarks>
		public virtual bool ShowReaderUserInterface(ImExFormatAdapterOptionsBase options)
		{
			return false;
		}

		/// <summary>
		/// Prepare options from file contents in cases where a minimum set of tags is required but not defined in configuration.
		/// </summary>
		/// <param name="options"></param>
		/// <returns>Throws on failure.</returns>
		/// <remarks>
		/// By design options objects go beyond the concept of list of name/value pairs, i.e. adapters can implement complex value types
		/// </remarks>
		public virtual void PrepareOptionsFromFiles(ImExFormatAdapterOptionsBase options)
		{
		}

		/// <summary>
		/// Performs the request for the external format adapters export user interface.
		/// </summary>
		/// <returns>
		/// <list type="table">
		/// <item>
		/// <term>0</term>
		/// <description>
		/// The external format adapter does not support any user interface (this is the abstract base class return value, that should be overridden with a real implementation).
		/// </description>				
		/// </item>
		/// <item>
		/// <term>false</term>
		/// <description>The user clicked cancel button in the bool based user interface (OK/Cancel for instance). Do not perform any export.</description>
		/// </item>
		/// <item>
		/// <term>true</term>
		/// <description>The user clicked OK button in the bool based user interface (OK/Cancel for instance). Perform the export with the new (or unchanged) options.</description>
		/// </item>
		/// </list>
		/// </returns>
		/// <remarks>
		/// Any derived class that supports a user interface, should implement this method to return it. 
		/// </remarks>
		public virtual bool ShowWriterUserInterface(ImExFormatAdapterOptionsBase options)
		{
			return false;
		}

		#endregion ImEx Pipeline GUI user interaction methods

		#region Internal ImEx specific methods

		/// <summary>
		/// Determines whether the import file(s) contain CRS in any way.
		/// </summary>
		/// <returns>
		/// <list type="table">
		/// <item>
		/// <term>false</term>
		/// <description>The external format adapter does not support this functionality, or there is something preventing it from working.</description>
		/// </item>
		/// <item>
		/// <term>true</term>
		/// <description>
		/// The external format adapter (or implementation of) supports this method, and can provide CRS based on the import file(s).
		/// </description>
		/// </item>
		/// </list>
		/// </returns>
		/// <remarks>
		/// Any derived class that supports this method, should implement it.
		/// </remarks>
		public virtual bool CanPreReadCrs()
		{
			return false;
		}

		/// <summary>
		/// Indicates if the ImEx pipeline can import to a submodel in the main Cyvovo model.
		/// </summary>
		/// <returns>
		/// <list type="table">
		/// <item>
		/// <term>0</term>
		/// <description>The external format adapter does not support this concept.</description>
		/// </item>
		/// <item>
		/// <term>true</term>
		/// <description>
		/// The external format adapter (or implementation of) supports importing to a submodel in the main Cyvovo model.
		/// </description>
		/// </item>
		/// </list>
		/// </returns>
		/// <remarks>
		/// Any derived class that supports this concept, should implement this method to return true.
		/// </remarks>
		public virtual bool ImportToSubModel()
		{
			return false;
		}
		
		/// <summary>
		/// Indicates if one or more of the import file(s) CRS in any way (at least partially).
		/// </summary>
		/// <returns>
		/// <list type="table">
		/// <item>
		/// <term>false</term>
		/// <description>The external format adapter does not support this functionality (legacy adapters cannot).</description>
		/// </item>
		/// <item>
		/// <term>true</term>
		/// <description>
		/// The external format adapter (or implementation of) supports this method, and can provide CRS based on the import file(s).
		/// </description>
		/// </item>
		/// </list>
		/// </returns>
		/// <remarks>
		/// Any derived class that supports this method, should implement it.
		/// </remarks>
		public virtual bool HasCrsInFile()
		{
			return false;
	    }

		/// <summary>
		/// Determines whether the external format adapter implements the PreReadVersion() method 
		/// or not.
		/// </summary>
		/// <returns>
		/// <list type="table">
		/// <item>
		/// <term>false</term>
		/// <description>The external format adapter does not support this method.</description>
		/// </item>
		/// <item>
		/// <term>true</term>
		/// <description>
		/// The external format adapter supports the PreReadVersion() method.
		/// </description>
		/// </item>
		/// </list>
		/// </returns>
		/// <remarks>
		/// Any derived class that supports the PreReadVersion() method, should implement it. 
		/// </remarks>
	  public virtual bool CanPreReadVersion()
		{
			return false;
		}

		/// <summary>
		/// Indicates if the ImEx adapter wants a PreCheckFileFormat() on handling dragged and dropped files
		/// </summary>
		/// <returns>
		/// <list type="table">
		/// <item>
		/// <term>false</term>
		/// <description>The adapter does not want Cyvovo framework to make preCheckFileFormat call.</description>
		/// </item>
		/// <item>
		/// <term>true</term>
		/// <description>
		/// The adapter wants Cyvovo framework to make preCheckFileFormat call.
		/// </description>
		/// </item>
		/// </list>
		/// </returns>
		/// <remarks>
		/// Any derived class that supports the PreCheckFileFormat() method, should implement it.
		/// </remarks>
		public virtual bool HasFormatCheck()
		{
			return false;
		}

		/// <summary>
		/// Indicates if the ImEx adapter considers CRS found in its files to be trustworthy
		/// </summary>
		/// <returns>
		/// <list type="table">
		/// <item>
		/// <term>false</term>
		/// <description>The adapter considers the CRS to not be trustworthy.</description>
		/// </item>
		/// <item>
		/// <term>true</term>
		/// <description>
		/// The adapter considers the CRS to be trustworthy.
		/// </description>
		/// </item>
		/// </list>
		/// </returns>
		public virtual bool IsCRSTrustWorthy()
		{
			return false;
		}



		/// <summary>
		/// Mapped from Object Type Registry. 0 means no mapping.
		/// </summary>
		public int TypeRegistryID { get; set; }

		/// <summary>
		/// Enables basic insert no duplicate mode for importer.
		/// </summary>
		public bool FeatureComparison { get; set; }

		/// <summary>
		/// <list type="table">
		/// <item>
		/// <term>0 or string.Empty</term>
		/// <description>use importer priority in the ImEx pipline.</description>
		/// </item>
		/// <item>
		/// <term>1 to int.Max or int.Min string representation</term>
		/// <description>use the integer value it is interpreted as format priority in the ImEx pipline.</description>
		/// </item>
		/// </list>
		/// </summary>
		public virtual string FormatPriority
		{
			// ImExSectionHandler sets this to "None" when the FormatPriority element has no value,
			// and to "" when no file size warning limit is configured.
			get;
			set;
		}

		/// <summary>
		/// <list type="table">
		/// <item>
		/// <term>0 or string.Empty</term>
		/// <description>use importer warning limit (unlimited) in the ImEx pipline.</description>
		/// </item>
		/// <item>
		/// <term>1 to int.Max</term>
		/// <description>use the integer value it is interpreted as fileSize warning limit in the ImEx pipline.</description>
		/// </item>
		/// </list>
		/// </summary>
		public Int64 FileSizeWarningLimit
		{
			// Zero means no limit. ImExSectionHandler also stores 0 when the configured value is
			// missing or is not a valid long.
			get;
			set;
		}

		/// <summary>
		/// The reader proxy starts as a disabled proxy with an empty ClassID, so calls made before
		/// configuration find an object instead of null. The section handler may later replace it
		/// with null.
		/// </summary>
		private ImExFormatReaderProxy m_ReaderProxy = new ImExFormatReaderProxy();

		internal ImExFormatReaderProxy ReaderProxy
		{
			get { return m_ReaderProxy; }
			set { m_ReaderProxy = value; }
		}

		private ImExFormatWriterProxy m_WriterProxy = new ImExFormatWriterProxy();

		internal ImExFormatWriterProxy WriterProxy
		{
			get { return m_WriterProxy; }
			set { m_WriterProxy = value; }
		}

		/// <summary>
		/// Indicates whether the importer is available
		/// </summary>
		public bool ReadEnabled
		{
			get
			{
				// A null proxy counts as disabled.
				return (m_ReaderProxy != null) && m_ReaderProxy.Enabled;
			}
			set
			{
				// Setting this on a null proxy has no effect, so ReadEnabled stays false.
				if (m_ReaderProxy != null)
				{
					m_ReaderProxy.Enabled = value;
				}
			}
		}

		/// <summary>
		/// Indicates whether the exporter is available
		/// </summary>
		public bool WriteEnabled
		{
			get
			{
				// A null proxy counts as disabled.
				return (m_WriterProxy != null) && m_WriterProxy.Enabled;
			}
			set
			{
				// Setting this on a null proxy has no effect, so WriteEnabled stays false.
				if (m_WriterProxy != null)
				{
					m_WriterProxy.Enabled = value;
				}
			}
		}

		public virtual ImExType AdapterType
		{
			get { return ImExType.File; }
		}

		/// <summary>
		/// The path file name of the Adapters options xml file,
		/// with absolut path.
		/// </summary>
		public string OptionsFileName { get; set; }

		/// <summary>
		/// The path file name of the users modified Adapters options xml file,
		/// with absolut path.
		/// </summary>
		/// <remarks>
		///  Currently only used by GcsAdapter as this is the only Adapter supporting user options.
		/// </remarks>
		public string UserOptionsFileName { get; set; }

		public virtual List<string> SupportedWriterVersions { get; set; }

		public virtual List<string> SupportedReaderVersions { get; set; }

		private string m_wkt;

		public virtual bool HasTypeRegistryDependentOnDestinationModel => false;

		/// <summary>
		/// Returns the EPSG projected CRS id that should be used given the horizontal CRS id.
		/// </summary>
		/// <param name="horizontalCrsId">
		/// horizontalCrsId Epsg ID for horizontal CRS
		///</param>
		/// <returns>
		/// Projected CRS Epsg ID
		/// </returns>
		public virtual int GetProjectedEpsgId(int horizontalCrsId)
		{
			// By default the horizontal id is used unchanged as the projected id.
			return horizontalCrsId;
		}

		/// <summary>
		/// Returns the EPSG vertical CRS id that should be used given the original CRS Id.
		/// </summary>
		/// <param name="verticalCrsId">
		/// verticalCrsId Epsg ID for vertical CRS that has been defined or imported to Cyvovo
		///</param>
		/// <returns>
		/// Vertical CRS Epsg ID
		/// </returns>
		public virtual int GetVerticalEpsgId(int verticalCrsId)
		{
			// By default the vertical id is returned unchanged.
			return verticalCrsId;
		}

		/// <summary>
		/// Returns the newly defined/imported compound CRS id which belongs to the internal 
		/// SysCode id that relates to the horizontal EPSG CRS given.
		/// </summary>
		/// <param name="horizontalEpsgId">
		/// horizontalCrsId Epsg ID for compound CRS that has been defined or imported to Cyvovo
		///</param>
		/// <returns>
		/// Internal horizontal SysCode id.
		/// </returns>
		///
		public virtual int GetHorizontalSysCodeId(int horizontalEpsgId)
		{
			// Zero is the default result when an adapter does not map the id.
			return 0;
		}

		/// <summary>
		/// Returns the newly defined/imported compound CRS id which belongs to the internal 
		/// SysCode id that relates to the horizontal EPSG CRS given.
		/// </summary>
		/// <param name="horizontalEpsgId">
		/// horizontalCrsId Epsg ID for compound CRS that has been defined or imported to Cyvovo
		///</param>
		/// <returns>
		/// Internal horizontal SysCode id.
		/// </returns>
		public virtual int GetVerticalSysCodeId(int horizontalEpsgId)
		{
			return 0;
		}

		/// <summary>
		/// Returns the newly defined/imported compound CRS id which belongs to the internal 
		/// SysCode id that relates to the vertical EPSG CRS given.
		/// </summary>
		/// <param name="verticalEpsgId">
		/// verticalEpsgId Epsg ID for compound CRS that has been defined or imported to Cyvovo
		///</param>
		/// <returns>
		/// Internal vertical SysCode id.
		/// </returns>
		public virtual string GetVerticalSysCodeIdAsString(int verticalEpsgId)
		{
			return "";
		}
		#endregion Internal ImEx specific methods
	}
}
