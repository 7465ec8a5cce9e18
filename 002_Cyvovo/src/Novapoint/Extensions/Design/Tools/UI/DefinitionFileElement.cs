namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
    /// <summary>
    /// The rest of DefinitionFileElement: the text the definition file list shows for it.
    /// </summary>
    public partial class DefinitionFileElement
    {
        /// <summary>The short description, or the file name when the file has none.</summary>
        public string DisplayedText
        {
            get { return string.IsNullOrEmpty(ShortDescription) ? System.IO.Path.GetFileNameWithoutExtension(FileName) : ShortDescription; }
        }
    }
}
