/*
 * Holds the import pipeline's registries: command prototypes, their XML adapters, their editing
 * controls, the supported file formats and the loaded scripts. Each script is stored as one XML
 * file under ScriptsRoot. Files are read and written through a FormatScriptXmlAdapter, which
 * receives this manager so it can look up adapters by command. Every Find method scans its
 * collection in order and returns the first match, or null. ScriptsRoot starts as an empty string,
 * so it needs a value before script files are listed, written or deleted.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;

namespace PriveLiaClassLibrary.PointCloudImport
{
	public class FormatCommandManager
	{
		/// <summary>
		/// Clearing Commands runs FormatCommandCollection.ClearItems, which unsubscribes each
		/// prototype's Changed. Because this collection has no script, the prototypes' Script is
		/// left untouched.
		/// </summary>
		public void ClearCommands()
		{
			Adapters.Clear();
			CommandControls.Clear();
			Commands.Clear();
		}

		#region Scripts

		public string ScriptsRoot
		{
			get
			{
				return m_ScriptsRoot;
			}
			set
			{
				// Setting the path also creates the directory if it does not exist, so the folder
				// exists before any reads.
				m_ScriptsRoot = value;
				EnsureScriptsRoot();
			}
		}

		public void ReadScripts()
		{
			// Read all XML files in Scripts.
			var filenames = Directory.GetFiles(ScriptsRoot, "*.xml");
			// Scripts found here are added to whatever Scripts already holds; a file for which
			// ReadScript returns null is skipped.
			foreach (var filename in filenames)
			{
				FormatScript script = ReadScript(filename);
				if (null != script)
				{
					Scripts.Add(script);
				}
			}
		}

		public FormatScript ReadScript(string filename)
		{
			var adapter = new FormatScriptXmlAdapter(this);
			return adapter.ReadScript(filename);
		}

		public FormatScript ReadScript(string path, string name)
		{
			// Joins the parts with a backslash, so "root" and "a.xml" give "root\a.xml".
			var filename = String.Format("{0}\\{1}", path, name);
			return ReadScript(filename);
		}

		public void WriteScripts()
		{
			foreach (FormatScript script in Scripts)
			{
				WriteScript(script);
			}
		}

		public void WriteScript(FormatScript script)
		{
			WriteScript(ScriptsRoot, script);
		}

		public void WriteScript(string path, FormatScript script)
		{
			var adapter = new FormatScriptXmlAdapter(this);
			adapter.WriteScript(path, script);
		}

		public void DeleteScriptFile(FormatScript script)
		{
			string fileName = CreateFilename(ScriptsRoot, script);
			if (File.Exists(fileName))
			{
				File.Delete(fileName);
			}
		}

		/// <summary>
		/// A null script gives an empty name, for which File.Exists is false, so DeleteScriptFile
		/// then does nothing. Otherwise "root" and a script named "Grid" give "root\Grid.xml".
		/// </summary>
		public string CreateFilename(string path, FormatScript script)
		{
			string fileName = "";
			if (null == script)
			{
				return fileName;
			}

			fileName = path + "\\" + script.Name + ".xml";
			return fileName;
		}

		public FormatScript FindScriptByName(string name)
		{
			FormatScript script = null;

			foreach (FormatScript itw in m_Scripts)
			{
				if (null != itw)
				{
					// The comparison ignores case and the first match wins; null entries are
					// skipped, and null is returned when nothing matches.
					if (0 == String.Compare(name, itw.Name, true))
					{
						script = itw;
						break;
					}
				}
			}

			return script;
		}

		#endregion

		#region Adapters

		internal FormatCommandXmlAdapterBase FindAdapterForCommand(string command)
		{
			// A null or empty name returns null; otherwise the result is the first adapter whose
			// SupportsCommand accepts the name.
			if(String.IsNullOrEmpty(command))
			{
				return null;
			}
			FormatCommandXmlAdapterBase adapter = null;
			
			foreach(FormatCommandXmlAdapterBase itw in this.Adapters)
			{
				if(itw.SupportsCommand(command))
				{
					adapter = itw;
					break;
				}
			}

			return adapter;
		}

		public FormatCommandXmlAdapterBase FindAdapterForCommand(FormatCommandBase command)
		{
			if (null == command)
			{
				return null;
			}
			FormatCommandXmlAdapterBase adapter = null;

			foreach (FormatCommandXmlAdapterBase itw in this.Adapters)
			{
				if (itw.SupportsCommand(command))
				{
					adapter = itw;
					break;
				}
			}

			return adapter;
		}


		#endregion

		#region Controls

		public FormatCommandControl FindControlForCommand(FormatCommandBase command)
		{
			if (null == command)
			{
				return null;
			}

			FormatCommandControl control = null;

			foreach (FormatCommandControl itw in this.CommandControls)
			{
				if (itw.SupportsCommand(command))
				{
					control = itw;
					break;
				}
			}

			return control;
		}

		#endregion

		public FormatCommandCollection Commands
		{
			get { return m_Commands; }
		}

		public Collection<FormatCommandXmlAdapterBase> Adapters
		{
			get { return m_Adapters; }
		}
	

		public Collection<FormatCommandControl> CommandControls
		{
			get { return m_CommandControls; }
		}

		public FileTypeDescriptionCollection SupportedFileFormats
		{
			get { return m_SupportedFileFormats; }
		}

		public int FindIndexForAllFilesFormat()
		{
			var index = 0;
			var fileIndex = 0;
			foreach (FileTypeDescription descr in m_SupportedFileFormats)
			{
				// Returns the position of the first format that accepts ".*". When none does it
				// returns 0, which looks the same as a match at the first entry.
				if (descr.IsExtensionSupported(".*"))
				{
					index = fileIndex;
					break;
				}
				++fileIndex;
			}
			return index;
		}

		public FormatScriptCollection Scripts
		{
			get { return m_Scripts; }
		}

		#region Private Members

		private void EnsureScriptsRoot()
		{
			if(!Directory.Exists(ScriptsRoot))
			{
				Directory.CreateDirectory(ScriptsRoot);
			}
		}
		#endregion

		private FormatCommandCollection m_Commands = new FormatCommandCollection();
		private FormatScriptCollection m_Scripts = new FormatScriptCollection();
		private Collection<FormatCommandXmlAdapterBase> m_Adapters = new Collection<FormatCommandXmlAdapterBase>();
		private Collection<FormatCommandControl> m_CommandControls = new Collection<FormatCommandControl>();
		private string m_ScriptsRoot = "";
		private FileTypeDescriptionCollection m_SupportedFileFormats = new FileTypeDescriptionCollection();
	}
}
