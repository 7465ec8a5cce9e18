using System.Collections.ObjectModel;

namespace Cyvovo.Core.IO
{
	/// <summary>
	/// This interface is used by application for calling reading and writing method of Scripts. From the instance of this interface,
	/// it can access the CommandManager and also Collection of all Scripts.
	/// </summary>
	public interface IFormatScriptManager
	{		
		//-----------------------------------------------------------------
		// Methods to be implemneted
		//-----------------------------------------------------------------
		/// <summary>
		/// Reads all scripts.
		/// </summary>
		void ReadScripts();

		/// <summary>
		/// Read Script from file, used for the creation of loader and set possible specification to these loaders
		/// </summary>
		/// <param name="filename">Path to the file that is being loaded</param>
		/// <returns>Format script defined for this file</returns>
		FormatScript ReadScript (string filename);

		/// <summary>
		/// Read Script from path, used for the creation of exporter and set possible specification to these exporters
		/// </summary>
		/// <param name="path">Path for where the file should be written.</param>
		/// <param name="name">Name of the file to be written.</param>
		/// <returns>Format script defined for this file.</returns>
		FormatScript ReadScript (string path, string name);

		/// <summary>
		/// Write all Scripts collection to an FormatScript.xml file where all these Script are serialized to that location.
		/// </summary>
		void WriteScripts ();

		/// <summary>
		/// Writes one Script to an Script.xml file where this Script is serialized to that location.
		/// </summary>
		/// <param name="script">Script to be written</param>
		void WriteScript (FormatScript script);

		/// <summary>
		/// Write script to file that fits the script
		/// </summary>
		/// <param name="path"></param>
		/// <param name="script"></param>
		void WriteScript (string path, FormatScript script);

		/// <summary>
		/// Deletes Script file from file system where this Script is serialized.
		/// </summary>
		/// <param name="script">Script to be deleted</param>
		/// <returns>True if delete succeeded, False with exception if anything wrong.</returns>
		bool DeleteScriptFile (FormatScript script);

		/// <summary>
		/// Find script by name, it is name in the combobox, that is for example OBJ (DXF and WTK)
		/// </summary>
		/// <param name="name">Name of the script </param>
		/// <returns>Script object if Script with value name is found, otherwise null.</returns>
		FormatScript FindScriptByName (string name);

		/// <summary>
		/// Script or all files format has fixed place
		/// </summary>
		/// <returns>Returns index of script All Files. -1 if not existing</returns>
		int FindIndexForAllFilesFormat ();

		/// <summary>
		/// Creates a filename for the script with specified path.
		/// </summary>
		/// <param name="path">path where file is written</param>
		/// <param name="script">Script containing extension data</param>
		/// <returns>filename</returns>
		string CreateFilename (string path, FormatScript script);        

        //-----------------------------------------------------------------
        // Properties to be implemented
        //-----------------------------------------------------------------
        /// <summary>
        /// Scripts collection containing Scripts
        /// </summary>
        FormatScriptCollection Scripts { get; }		

        /// <summary>
        /// Interface for the Command collection manager, which accessed through a FormatScript object Commands property.
        /// </summary>
        IFormatCommandManager CommandManager { get; }		

        /// <summary>
        /// Describes file types and filters to be used by this format.
        /// </summary>
        FileTypeDescriptionCollection SupportedFileFormats { get; }

		/// <summary>
		/// Directory containing the script database for the current user.
		/// </summary>
		string ScriptsRootFolder { get; set; }
    }
}
