using System;

namespace Cyvovo.Core.Configuration
{
    /// <summary>
    /// Marks a property that holds the path of a file to load, and the kind of file it is.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class LoadFileAttribute : Attribute
    {
        /// <summary>
        /// The kinds of file a property can name.
        /// </summary>
        public enum FileType
        {
            /// <summary>
            /// A picture, such as a texture
            /// </summary>
            Image,

            /// <summary>
            /// A vector symbol (a metafile), in a symbol archive of the styles
            /// </summary>
            Symb
        }

        public LoadFileAttribute(FileType type)
        {
            Type = type;
        }

        public FileType Type { get; private set; }
    }
}
