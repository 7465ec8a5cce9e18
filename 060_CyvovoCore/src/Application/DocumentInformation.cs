using System.Xml;
using System;
using log4net;
using Cyvovo.Core.Actions;
using System.IO;
using System.Globalization;

namespace Cyvovo.Core.Application {
  /// <summary>
  /// Document information object.
  /// </summary>
  public class DocumentInformation : IDocumentInformation {
    private const string ATTR_TITLE = "Title";
    private const string ATTR_PATH = "Path";
    private const string ATTR_LAST_ACCESS = "LastAccess";
    /// <summary>
    /// Invariant culture and a fixed 24-hour pattern keep the stored text independent of the user's
    /// locale. Fractional seconds are not stored, so a round trip truncates to whole seconds.
    /// </summary>
    private const string LAST_ACCESS_FORMAT = "yyyy-MM-dd HH:mm:ss";
    
    /// <summary>
    /// Initializes a new instance of the <c>DocumentInformation</c>.
    /// </summary>
    /// <param name="path">The path to location where the document resides.</param>
    public DocumentInformation(string path)
      : this(path, null, DateTime.Now, null) {
    }

    /// <summary>
    /// Initializes a new instance of the <c>DocumentInformation</c>.
    /// </summary>
    /// <param name="path">The path to location where the document resides.</param>
    /// <param name="title">The document title.</param>
    public DocumentInformation(string path, string title) 
      : this(path, title, DateTime.Now, null) {
    }

    /// <summary>
    /// Initializes a new instance of the <c>DocumentInformation</c>.
    /// </summary>
    /// <param name="path">The path to location where the document resides.</param>
    /// <param name="title">The document title.</param>
    /// <param name="lastAccess">The document's last-access time.</param>
    public DocumentInformation(string path, string title, DateTime lastAccess) 
      : this(path, title, lastAccess, null) {
    }

    /// <summary>
    /// Initializes a new instance of the <c>DocumentInformation</c>.
    /// </summary>
    /// <param name="path">The path to location where the document resides.</param>
    /// <param name="title">The document title.</param>
    /// <param name="lastAccess">The document's last-access time.</param>
    /// <param name="thumbnail">The document's thumbnail icon.</param>
    public DocumentInformation(string path, string title, DateTime lastAccess, IconHandler thumbnail) {
      if (path == null) {
        throw new ArgumentNullException("path");
      }
      // The file must exist when the object is built, so reading a record whose file is gone
      // throws ArgumentException.
      if (!File.Exists(path)) {
        throw new ArgumentException(string.Format("No document with the specified path '{0}' exists.", path), "path");
      }

      Path = path;
      // Only a null title falls back to the file name; for example, a path ending in "Road.dat"
      // gives "Road".
      Title = title ?? System.IO.Path.GetFileNameWithoutExtension(path);
      LastAccess = lastAccess;
      Thumbnail = thumbnail;
    }

    public static DocumentInformation CreateFromXml(XmlElement documentInformationElement) {
      if (documentInformationElement == null) {
        throw new ArgumentNullException("documentInformationElement");
      }

      // GetAttribute returns an empty string for a missing attribute, so a missing Title stays
      // empty instead of falling back, and a missing Path fails the file check.
      string title = documentInformationElement.GetAttribute(ATTR_TITLE);
      string path = documentInformationElement.GetAttribute(ATTR_PATH);
      // ParseExact throws FormatException when LastAccess is missing or not in LAST_ACCESS_FORMAT.
      DateTime lastAccess = DateTime.ParseExact(documentInformationElement.GetAttribute(ATTR_LAST_ACCESS), LAST_ACCESS_FORMAT, CultureInfo.InvariantCulture);

      DocumentInformation documentInformation = new DocumentInformation(path, title, lastAccess);
      return documentInformation;
    }

    /// <summary>
    /// This writes attributes only, so the caller must have an element open; the thumbnail is not
    /// written.
    /// </summary>
    public void WriteToXml(XmlWriter xmlWriter) {
      if (xmlWriter == null) {
        throw new ArgumentNullException("xmlWriter");
      }

      xmlWriter.WriteAttributeString(ATTR_TITLE, Title);
      xmlWriter.WriteAttributeString(ATTR_PATH, Path);
      xmlWriter.WriteAttributeString(ATTR_LAST_ACCESS, LastAccess.ToString(LAST_ACCESS_FORMAT, CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Gets the path to the document.
    /// </summary>
    public string Path { get; private set; }

    public string Title { get; private set; }

    /// <summary>
    /// Gets the document's last access time.
    /// </summary>
    public DateTime LastAccess { get; set; }

    /// <summary>
    /// The document's thumbnail.
    /// </summary>
    public IconHandler Thumbnail { get; set; }

    /// <summary>
    /// Returns the associated title or base file name if title is not set.
    /// </summary>
    /// <returns>The document title.</returns>
    public override string ToString() {
      return Title;
    }
  }
}
