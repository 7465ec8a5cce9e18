namespace Cyvovo.Core.CoordinateOperations
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A file that defines a coordinate reference system, kept as it was read (e.g. a survey job
    /// file, "JXL", or a data collector file, "DC").
    /// </summary>
    public class CrsPackage
    {
        private const char PackageSeparator = ';';
        private const char TypeSeparator = ':';

        public byte[] Blob { get; set; }

        /// <summary>
        /// The kind of file the blob holds, e.g. "JXL".
        /// </summary>
        public string TypeOfBlob { get; set; }

        /// <summary>
        /// Writes packages as one string, "TYPE:base64;TYPE:base64", e.g. to remember them in the
        /// settings. Read it back with <see cref="DecodeString"/>.
        /// </summary>
        public static string EncodeAsString(List<CrsPackage> packages)
        {
            if (packages == null)
                return string.Empty;

            var parts = new List<string>();
            foreach (CrsPackage package in packages)
                parts.Add((package.TypeOfBlob ?? string.Empty) + TypeSeparator + Convert.ToBase64String(package.Blob ?? new byte[0]));
            return string.Join(PackageSeparator.ToString(), parts);
        }

        /// <summary>
        /// Reads packages written by <see cref="EncodeAsString"/>.
        /// </summary>
        /// <exception cref="FormatException">The string is not such packages.</exception>
        public static List<CrsPackage> DecodeString(string encoded)
        {
            var packages = new List<CrsPackage>();
            if (string.IsNullOrEmpty(encoded))
                return packages;

            foreach (string part in encoded.Split(PackageSeparator))
            {
                int separator = part.IndexOf(TypeSeparator);
                if (separator < 0)
                    throw new FormatException("Not a coordinate system package: " + part);
                packages.Add(new CrsPackage
                {
                    TypeOfBlob = part.Substring(0, separator),
                    Blob = Convert.FromBase64String(part.Substring(separator + 1)),
                });
            }
            return packages;
        }
    }
}
