using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Reflection;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Properties;
using log4net;

namespace Cyvovo.Core.Model
{
	/// <summary>
	/// Rule node that can reference to a sub tree with rule nodes.
	/// </summary>
	public sealed class RuleThemeNode : SequentialChildrenRuleNode
	{
		static RuleThemeNode()
		{
			// Registers the RuleTheme tag so tree loading can construct this node type from its
			// XML tag.
			RegisterXmlTagAndClass("RuleTheme", typeof(RuleThemeNode));
		}

		private bool m_Changed;
		private string m_FileAlias;
		private string m_Description = "";
		/// <summary>
		/// Each theme node has its own file helper, so ModelInfos belong to this branch file.
		/// </summary>
		private readonly RuleTreeFileHelper m_FileHelper = new RuleTreeFileHelper("RuleTreeTheme");
		private readonly ILog m_Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
		private bool m_readFromThemeFile;

		/// <summary>
		/// Gets or sets the file alias.
		/// </summary>
		/// <value>
		/// The file alias.
		/// </value>
		public string FileAlias
		{
			get
			{
				return m_FileAlias;
			}

			set
			{
				if (value != m_FileAlias)
				{
					m_FileAlias = value;
					OnChanged(RuleChangeFlags.RuleNode | RuleChangeFlags.RuleTree);
				}
			}
		}

		/// <summary>
		/// Property telling us if a theme has changed withing the ruletree since last we wrote / loaded
		/// </summary>
		public bool ThemeChanged
		{
			get { return m_Changed; }
			set { m_Changed = value; }
		}

		/// <summary>
		/// Gets or sets the description for the rule branch.
		/// </summary>
		/// <value>The description.</value>
		public string Description
		{
			get
			{
				EnsureNotDisposed();
				return m_Description;
			}

			set
			{
				EnsureNotDisposed();
				m_Description = value;
			}
		}

		/// <summary>
		/// Checks if this theme has FileAlias matching <paramref name="matchString"/>
		/// and also do the same check recursively through its children
		/// </summary>
		/// <param name="matchString">String to match with FileAlias</param>
		/// <param name="matchingNodes">List of <see cref="RuleThemeNode"/> with matching FileAlias</param>
		/// <returns>True if match was found, otherwise false</returns>
		public override bool MatchesSearchString(string matchString, ICollection<IRuleNode> matchingNodes)
		{
			// Case-insensitive substring match; FileAlias must be non-null, which ReadFromXML sets
			// to at least the empty string.
			if (FileAlias.ToLower().Contains(matchString.ToLower()))
			{
				matchingNodes.Add(this);
			}

			foreach (IRuleNode child in this.Children)
			{
				child.MatchesSearchString(matchString, matchingNodes);
			}

			// Returns true if the shared list holds any match, including matches added before this
			// call.
			if (matchingNodes != null && matchingNodes.Count > 0)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Reads from xml.
		/// </summary>
		/// <param name="xmlElement">The XML element to read from</param>
		/// <param name="readArgs">Additional information and configurations when reading rules from xml</param>
		public override void ReadFromXML(XmlElement xmlElement, RuleTreeReadArgsBase readArgs)
		{
			base.ReadFromXML(xmlElement, readArgs);

			var fileAlias = xmlElement.GetAttribute("FileAlias");
			FileAlias = string.IsNullOrWhiteSpace(fileAlias) ? string.Empty : fileAlias.Trim();

			XmlElement childrenElement = xmlElement.SelectSingleNode("Children") as XmlElement;
			// Kept so the map can be restored after reading a theme file, which swaps in its own
			// map.
			var curMap = readArgs?.ResourceAssemblyMap;

			if (childrenElement == null)
			{
				// No embedded branch in the theme node. Load children from file.
				if (string.IsNullOrWhiteSpace(FileAlias))
				{
					m_Log.Warn("FileAlias missing in branch node. XML: " + xmlElement.OuterXml);
					return;
				}

				if (readArgs == null)
				{
					m_Log.Error("No readArgs specified in ReadFromXML");
					return;
				}

				// Theme files are read once per alias through the cache; later nodes with the same
				// alias reuse the parsed children.
				var themeCacheItem =
					readArgs.ThemeCache.GetThemeItem(
					FileAlias,
					alias =>
					{
						string fileName = readArgs.FindThemeFile(alias);
						if (string.IsNullOrWhiteSpace(fileName))
						{
							m_Log.Error("No branch file found for alias '" + FileAlias + "'");
							// An empty cache item is returned when no file is found, so the node
							// loads with no children.
							return new ThemeCache.ThemeCacheItem(alias);
						}

						var xmlElem = m_FileHelper.ReadFromXML(fileName, readArgs);
						return new ThemeCache.ThemeCacheItem(alias, xmlElem, readArgs.ResourceAssemblyMap);
					});

				if (themeCacheItem.IsEmpty)
				{
					return;
				}

				childrenElement = themeCacheItem.ChildrenElement;

				// Children from the theme file resolve resources with the map stored in that file.
				readArgs.ResourceAssemblyMap = themeCacheItem.ResourceAssemblyMap;
				IsReadFromThemeFile = true;
			}

			ReadChildrenFromXML(childrenElement, readArgs);

			if (readArgs != null)
			{
				// Restores the caller's map so sibling nodes after this one use the original map.
				readArgs.ResourceAssemblyMap = curMap;
			}
		}

		/// <summary>
		/// Method that reads a rule theme from a rule tree theme file
		/// </summary>
		/// <param name="fileName">Absolute filename with path</param>
		/// <param name="readArgs">Read Arguments; cannot be null</param>
		public void ReadThemeFromFile(string fileName, RuleTreeReadArgsBase readArgs)
		{
			// store current ResourceAssemblyMap
			ResourceAssemblyMap currentResourceAssemblyMap = readArgs?.ResourceAssemblyMap;

			// The map captured above is not changed on this early return, so nothing needs
			// restoring.
			if (string.IsNullOrWhiteSpace(fileName))
			{
				m_Log.Error("No branch file found for alias '" + FileAlias + "'");
				return;
			}

			XmlElement childrenElement = m_FileHelper.ReadFromXML(fileName, readArgs);
			ReadChildrenFromXML(childrenElement, readArgs);

			// restore ResourceAssemblyMap
			if (readArgs != null)
			{
				readArgs.ResourceAssemblyMap = currentResourceAssemblyMap;
			}
		}

		/// <summary>
		/// readArgs must not be null; FindThemeFile is called on it directly.
		/// </summary>
		public void ReadChildrenFromFileAlias(RuleTreeReadArgsBase readArgs)
		{
			// get current path
			string pathAndFilename = readArgs.FindThemeFile(FileAlias);
			ReadThemeFromFile(pathAndFilename, readArgs);
		}

		/// <summary>
		/// Writes the node to XML.
		/// </summary>
		/// <param name="xmlWriter">The XML writer to write to</param>
		/// <param name="writeArgs">Additional information and configurations when writing rules to xml</param>
		public override void WriteToXML(XmlWriter xmlWriter, RuleTreeWriteArgsBase writeArgs)
		{
			base.WriteToXML(xmlWriter, writeArgs);
			xmlWriter.WriteAttributeString("FileAlias", FileAlias);

			// With embedding on, children go inline in the tree file; otherwise only the FileAlias
			// attribute is written here.
			if (writeArgs != null && writeArgs.EmbedBranches)
			{
				WriteChildrenToXML(xmlWriter, writeArgs);
			}
			else
			{
				WriteBranchToFile(xmlWriter, writeArgs);
			}
		}

		/// <summary>
		/// Writes the branch to a file.
		/// </summary>
		/// <param name="xmlWriter">The XML writer to write to.</param>
		/// <param name="writeArgs">The write arguments.</param>
		protected override void WriteBranchToFile(XmlWriter xmlWriter, RuleTreeWriteArgsBase writeArgs)
		{
			// The branch file is written only when ThemeChanged is set; changed child branches are
			// written in every non-embedded case.
			if (writeArgs != null && !writeArgs.EmbedBranches && ThemeChanged)
			{
				// The file name comes from the user save location for the alias, which can differ
				// from the location it was read from.
				var save_file = writeArgs.GetThemeFileNameAndPathUserSave(m_FileAlias);
				EnsurePathForItemToSave(save_file);

				SaveBranchToFile(save_file);
				// set to false now when we have saved changes to file
				ThemeChanged = false;

				// also save will handle changed children
				WriteChangedChildrenBranchesToFile(xmlWriter, writeArgs);
			}
			else if (writeArgs != null && !writeArgs.EmbedBranches)
			{
				WriteChangedChildrenBranchesToFile(xmlWriter, writeArgs);
			}
		}

		/// <summary>
		/// Check path can be created.
		/// </summary>
		/// <param name="filename">file name with path to check</param>
		private void EnsurePathForItemToSave(string filename)
		{
			// Creates missing folders so that writing to a new user location does not fail.
			FileInfo fi = new FileInfo(filename);
			if (fi.Directory != null && !fi.Directory.Exists)
			{
				Directory.CreateDirectory(fi.Directory.FullName);
			}
		}

		/// <summary>
		/// Gets the XML tag.
		/// </summary>
		/// <value>
		/// The XML tag.
		/// </value>
		public override string XmlTag { get { return "RuleTheme"; } }

		/// <summary>
		/// Get/Set ModelInfos
		/// </summary>
		public List<ModelInfo> ModelInfos
		{
			get
			{
				return m_FileHelper.ModelInfos;
			}

			set
			{
				m_FileHelper.ModelInfos = value;
			}
		}

		/// <summary>
		/// Was the ruletheme stored in referenced file (true) or in ruletree file (false)
		/// </summary>
		public bool IsReadFromThemeFile
		{
			get { return m_readFromThemeFile; }
			private set { m_readFromThemeFile = value; }
		}

		/// <summary>
		/// Saves the branch to file.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		public void SaveBranchToFile(string fileName)
		{
			// Passes null for write arguments when writing the branch file.
			m_FileHelper.WriteToXML(Children, fileName, null);
			IUserLog userLogger = ApplicationBase.GetUserLogger(GetType());
			userLogger.Info(Resources.SavedToFile + fileName);
		}

		/// <summary>
		/// Always returns true.
		/// The evaluation is instead done is the children.
		/// </summary>
		/// <param name="item">Object to evaluate.</param>
		/// <returns>Always returns true.</returns>
		protected override bool EvaluateThis(IObjectBase item)
		{
			if (item == null)
			{
				throw new ArgumentNullException(nameof(item));
			}

			// A theme node passes every non-null item to its children, where the actual matching
			// happens.
			return true;
		}
	}
}
