using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace PriveLia.RockSupport
{
    /// <summary>
    /// Base of the code list converters: shows an integer code as its name from m_codelist and
    /// offers the names of the list as a closed choice. A compulsory field does not offer the
    /// empty entry (code 0); a mirrored field offers the names from the last code to the first.
    /// </summary>
    public class CodeListConverter : TypeConverter
    {
        protected structure.BaseCodeList m_codelist;
        protected bool bCompulsory;
        protected bool bMirror;

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is int)
                return m_codelist.GetNameForCode((int)value);
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// A name not in the list is refused with an ArgumentException, which the property grid
        /// shows to the user.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);
            int code = m_codelist.GetCodeForName(text);
            if (code < 0 || (code == 0 && bCompulsory))
                throw new ArgumentException(text);
            return code;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            List<int> codes = new List<int>();
            string[] names = m_codelist.GetAllNames();
            for (int code = bCompulsory ? 1 : 0; code < names.Length; code++)
                codes.Add(code);
            if (bMirror)
                codes.Reverse(bCompulsory ? 0 : 1, codes.Count - (bCompulsory ? 0 : 1));
            return new StandardValuesCollection(codes);
        }
    }
}
