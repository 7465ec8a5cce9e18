// Stand-in for the native tunnel structure library: writes a native object with everything it holds
// (its values, its own parts, the objects it keeps in lists) to XML and makes it again from that XML.
// This is the tunnel geometry file of a structure:
//   <Record>
//     <Value Name="FromChainage" Type="System.Double">1000</Value>
//     <Part Name="DataManager"><Record>...</Record></Part>
//     <Cell Name="NumberOfBolts">4</Cell>
//     <List Name="Faces"><Record>...</Record>...</List>
//     <Numbers Name="Shape"><Number>0.5</Number>...</Numbers>
//     <Lines><Record Key="1">...</Record></Lines>
//     <Elements Kind="CBaseShotCrete"><Record>...</Record>...</Elements>
//   </Record>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace CyvoVo.Novapoint.DomainSupport.Structure
{
    public static unsafe class NativeXml
    {
        public static XElement Write(void* native)
        {
            XElement record = new XElement("Record");
            NativeRecord state = NativeHeap.Get<NativeRecord>(native);
            foreach (KeyValuePair<string, object> value in state.Values)
            {
                if (value.Value is List<IntPtr> list)
                    record.Add(new XElement("List", new XAttribute("Name", value.Key), list.ConvertAll(child => Write((void*)child))));
                else if (value.Value is Dictionary<int, IntPtr> lines)
                {
                    XElement written = new XElement("Lines", new XAttribute("Name", value.Key));
                    foreach (KeyValuePair<int, IntPtr> line in lines)
                    {
                        XElement child = Write((void*)line.Value);
                        child.Add(new XAttribute("Key", line.Key));
                        written.Add(child);
                    }
                    record.Add(written);
                }
                else if (value.Value is Dictionary<string, List<IntPtr>> elements)
                {
                    foreach (KeyValuePair<string, List<IntPtr>> kind in elements)
                        record.Add(new XElement("Elements", new XAttribute("Name", value.Key), new XAttribute("Kind", kind.Key), kind.Value.ConvertAll(child => Write((void*)child))));
                }
                else if (value.Value is System.Collections.ArrayList numbers)
                    record.Add(new XElement("Numbers", new XAttribute("Name", value.Key), numbers.Cast<object>().Select(number => new XElement("Number", Text(number)))));
                else if (value.Value is List<string> texts)
                    record.Add(new XElement("Texts", new XAttribute("Name", value.Key), texts.ConvertAll(text => new XElement("Text", text))));
                else if (value.Value != null && (value.Value.GetType().IsPrimitive && !(value.Value is IntPtr) || value.Value is string || value.Value is DateTime || value.Value is Enum))
                    record.Add(new XElement("Value", new XAttribute("Name", value.Key), new XAttribute("Type", value.Value.GetType().AssemblyQualifiedName), Text(value.Value)));
            }
            foreach (KeyValuePair<string, IntPtr> part in state.Parts)
                record.Add(new XElement("Part", new XAttribute("Name", part.Key), Write((void*)part.Value)));
            foreach (KeyValuePair<string, IntPtr> cell in state.Cells)
                record.Add(new XElement("Cell", new XAttribute("Name", cell.Key), *(int*)cell.Value));
            return record;
        }

        /// <summary>
        /// Gives the native object the values and objects written in the record.
        /// </summary>
        public static void Read(XElement record, void* native)
        {
            foreach (XElement element in record.Elements())
            {
                string name = (string)element.Attribute("Name");
                switch (element.Name.LocalName)
                {
                    case "Value":
                        Type type = Type.GetType((string)element.Attribute("Type"), true);
                        NativeRecord.Set(native, name, Parse(type, element.Value));
                        break;
                    case "Part":
                        Read(element.Element("Record"), NativeRecord.Part<byte>(native, name));
                        break;
                    case "Cell":
                        *NativeRecord.IntCell(native, name) = int.Parse(element.Value, CultureInfo.InvariantCulture);
                        break;
                    case "List":
                        NativeRecord.Set(native, name, New(element.Elements("Record")));
                        break;
                    case "Numbers":
                        NativeRecord.Set(native, name, new System.Collections.ArrayList(element.Elements("Number").Select(number => (object)double.Parse(number.Value, CultureInfo.InvariantCulture)).ToList()));
                        break;
                    case "Texts":
                        NativeRecord.Set(native, name, new List<string>(element.Elements("Text").Select(text => text.Value)));
                        break;
                    case "Lines":
                        Dictionary<int, IntPtr> lines = new Dictionary<int, IntPtr>();
                        foreach (XElement line in element.Elements("Record"))
                            lines[(int)line.Attribute("Key")] = New(line);
                        NativeRecord.Set(native, name, lines);
                        break;
                    case "Elements":
                        if (!NativeRecord.Has(native, name))
                            NativeRecord.Set(native, name, new Dictionary<string, List<IntPtr>>());
                        NativeRecord.Get<Dictionary<string, List<IntPtr>>>(native, name)[(string)element.Attribute("Kind")] = New(element.Elements("Record"));
                        break;
                }
            }
        }

        private static List<IntPtr> New(IEnumerable<XElement> records)
        {
            List<IntPtr> made = new List<IntPtr>();
            foreach (XElement record in records)
                made.Add(New(record));
            return made;
        }

        private static IntPtr New(XElement record)
        {
            byte* native = NativeRecord.New<byte>();
            Read(record, native);
            return (IntPtr)native;
        }

        private static string Text(object value)
        {
            if (value is DateTime time)
                return time.ToString("o", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static object Parse(Type type, string text)
        {
            if (type.IsEnum)
                return Enum.Parse(type, text);
            if (type == typeof(DateTime))
                return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
