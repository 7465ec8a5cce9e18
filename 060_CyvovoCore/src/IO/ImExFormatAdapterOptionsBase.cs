/*
 * Abstract settings bag passed to import/export adapters. It holds the target file, options file
 * names, version, CRS identifiers, a progress item and a serialized string of adapter-specific
 * options. Serialize and Deserialize return an empty string and false unless a subclass overrides
 * them, and Reset returns most fields to empty values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Cyvovo.Core.UI.Progress;

namespace Cyvovo.Core.IO
{
    public abstract class ImExFormatAdapterOptionsBase : IDisposable
    {
        #region IDisposable Support
        public abstract void Dispose();
        #endregion

        public IEnumerable<FileInfo> Files { get; set; }

        public virtual string Serialize() { return string.Empty; }

        /// <summary>
        /// The base returns false, meaning nothing was restored from the string.
        /// </summary>
        public virtual bool Deserialize(string s) { return false; }

        /// <summary>
        /// Files, ProgressItem, UserOptionsFileName and ModelName are left as they are, so they
        /// carry over when an instance is reset and reused.
        /// </summary>
        public virtual void Reset()
        {
            FileInfo = null;
            OptionsFileName = string.Empty;
            FileDescription = string.Empty;
            SelectedVersion = string.Empty;
            CrsProjectedId = string.Empty;
            CrsVerticalId = string.Empty;
            CrsCompoundId = string.Empty;
            SerializedAdapterSpecificOptions = string.Empty;
            InSilentMode = false;
        }

        public virtual void ResetAdapterOptionsFileChanged()
        {
        }

        #region Creation, Destruction

        protected ImExFormatAdapterOptionsBase()
        {
        }

        #endregion

        public FileInfo FileInfo
        {
            get;
            set;
        }

        public string FileDescription
        {
            get;
            set;
        }

        public IProgressItem ProgressItem
        {
            get;
            set;
        }

        public string OptionsFileName
        {
            get;
            set;
        }

        public string UserOptionsFileName
        {
            get;
            set;
        }

        public string SelectedVersion
        {
            get;
            set;
        }

        public string CrsProjectedId
        {
            get;
            set;
        }

        public string CrsVerticalId
        {
            get;
            set;
        }

        public string CrsCompoundId
        {
            get;
            set;
        }

        public string ModelName
        {
            get;
            set;
        }

        /// <summary>
        /// Opaque string for subclass options; Reset clears it, but the base Serialize does not
        /// produce it.
        /// </summary>
        public string SerializedAdapterSpecificOptions
        {
            get;
            set;
        }

        public bool InSilentMode
        {
            get;
            set;
        }

    }
}
