/*
 * Converts between a pipe-separated GUID format string and its typed settings: source format,
 * prefix, postfix, namespace and destination format. The constructor starts from defaults, then,
 * for a non-empty string, splits on '|' and reads each setting by position. ToString writes the
 * settings back in the same positions after a leading "guid" token. Named values are written as
 * their enum member names, which match the words the constructor recognises. A namespace field
 * that matches GUIDFormatForm.Regex32Digits is kept verbatim as a custom namespace.
 */
using System.Text.RegularExpressions;
using Cyvovo.Beldalio.Core.IO.ConversionFileUI;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    public class StringGUIDFormat
    {
        public GUIDFormatForm.SourceFormat SourceFormat { get; set; }
        public GUIDFormatForm.NameSpaceFormat Namespace { get; set; }
        public GUIDFormatForm.DestinationFormat DestinationFormat { get; set; }
        public string Prefix { get; set; }
        public string Postfix { get; set; }
        public string CustomNameSpace { get; set; }

        public override string ToString()
        {
            // f32digits is written as "32digits", the word the constructor reads back. Other
            // members use their enum name, such as base64 or nullstr, and nullstr parses back to
            // nullstr through the default case.
            string dest = this.DestinationFormat == GUIDFormatForm.DestinationFormat.f32digits ? "32digits" : DestinationFormat.ToString();
            // With a custom namespace, the stored CustomNameSpace text fills the fourth slot
            // instead of the enum name "customFormat", so the parsed value is reproduced.
            if (this.Namespace == GUIDFormatForm.NameSpaceFormat.customFormat)
            {
                return string.Format("guid|{0}|{1}|{2}|{3}|{4}", new object[]
                {
                    this.SourceFormat,
                    this.Prefix,
                    this.Postfix,
                    this.CustomNameSpace,
                    dest
                });
            }
            else
            {
                return string.Format("guid|{0}|{1}|{2}|{3}|{4}", new object[]
                {
                    this.SourceFormat,
                    this.Prefix,
                    this.Postfix,
                    this.Namespace,
                    dest
                });
            }
        }

        /// <summary>
        /// Example: "guid|uuid|a|b|dns|32digits" gives source uuid, prefix "a", postfix "b",
        /// namespace dns and destination f32digits. A null or empty string keeps every default
        /// below. A shorter non-empty string leaves the missing prefix and postfix empty and sets a
        /// missing source or destination to nullstr, not to the default.
        /// </summary>
        public StringGUIDFormat(string format)
        {
            this.SourceFormat = GUIDFormatForm.SourceFormat.any;
            this.Prefix = string.Empty;
            this.Postfix = string.Empty;
            this.Namespace = GUIDFormatForm.NameSpaceFormat.oid;
            this.DestinationFormat = GUIDFormatForm.DestinationFormat.base64;
            this.CustomNameSpace = string.Empty;

            if (!string.IsNullOrEmpty(format))
            {
                string[] formatobject = format.Split('|');
                // Field 0 is never read. ToString writes "guid" there, but any leading token is
                // accepted.
                string s = formatobject.Length > 1 ? formatobject[1] : string.Empty;
                switch (s)
                {
                    case "any":
                        this.SourceFormat = GUIDFormatForm.SourceFormat.any;
                        break;
                    case "uuid":
                        this.SourceFormat = GUIDFormatForm.SourceFormat.uuid;
                        break;
                    case "base64":
                        this.SourceFormat = GUIDFormatForm.SourceFormat.base64;
                        break;
                    // Any unknown or missing word, including an empty field, gives nullstr.
                    default:
                        this.SourceFormat = GUIDFormatForm.SourceFormat.nullstr;
                        break;
                }

                this.Prefix = (formatobject.Length > 2) ? formatobject[2] : string.Empty;
                this.Postfix = (formatobject.Length > 3) ? formatobject[3] : string.Empty;
                // The pattern test runs before the named-namespace words, so a matching field
                // always becomes customFormat, with the text stored as given.
                Regex regex = new Regex(GUIDFormatForm.Regex32Digits);

                s = (formatobject.Length > 4) ? formatobject[4] : string.Empty;
                if (regex.Match(s).Success)
                {
                    this.Namespace = GUIDFormatForm.NameSpaceFormat.customFormat;
                    this.CustomNameSpace = s;
                }
                else
                {
                    switch (s)
                    {
                        case "dns":
                            this.Namespace = GUIDFormatForm.NameSpaceFormat.dns;
                            break;
                        case "url":
                            this.Namespace = GUIDFormatForm.NameSpaceFormat.url;
                            break;
                        case "oid":
                            this.Namespace = GUIDFormatForm.NameSpaceFormat.oid;
                            break;
                        case "x500dn":
                            this.Namespace = GUIDFormatForm.NameSpaceFormat.x500dn;
                            break;
                        case "microsoft":
                            this.Namespace = GUIDFormatForm.NameSpaceFormat.microsoft;
                            break;
                        case "quadri":
                            this.Namespace = GUIDFormatForm.NameSpaceFormat.quadri;
                            break;
                        // An unknown namespace word gives nullstr, and CustomNameSpace keeps its
                        // empty default.
                        default:
                            this.Namespace = GUIDFormatForm.NameSpaceFormat.nullstr;
                            break;
                    }
                }

                s = (formatobject.Length > 5) ? formatobject[5] : string.Empty;
                switch (s)
                {
                    case "base64":
                        this.DestinationFormat = GUIDFormatForm.DestinationFormat.base64;
                        break;
                    case "32digits":
                        this.DestinationFormat = GUIDFormatForm.DestinationFormat.f32digits;
                        break;
                    // As with the source field, a missing or unknown destination gives nullstr,
                    // which replaces the base64 default.
                    default:
                        this.DestinationFormat = GUIDFormatForm.DestinationFormat.nullstr;
                        break;
                }
            }
        }
    }
}
