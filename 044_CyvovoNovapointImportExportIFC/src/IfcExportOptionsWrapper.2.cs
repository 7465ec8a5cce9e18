/*
 * Exposes the native IFC exporter's options record as .NET properties. The constructor gets the
 * record from NativeModule.NewOptions and keeps only its pointer. Each numeric property then reads
 * and writes the record's field directly, and each text property goes through NativeModule.GetText
 * and SetText with a key equal to the property's own name. Nothing is cached in the wrapper, so a
 * value read back is whatever the record holds at that moment. IfcExporterWrapper.Export hands the
 * wrapper's OptionsPtr to the native export.
 */
using System;

namespace Cyvovo.Novapoint.ImportExport.IFC
{
    /// <summary>
    /// The options of the native IFC exporter the IFC writer and its settings pages set: the numbers in the native
    /// record, the texts (schema version, header, address) through the native calls.
    /// </summary>
    public unsafe partial class IfcExportOptionsWrapper
    {
        /// <summary>
        /// The record exists from construction on, so the properties can be used at once with no
        /// separate setup call.
        /// </summary>
        public IfcExportOptionsWrapper()
        {
            m_options = NativeModule.NewOptions();
        }

        /// <summary>
        /// Stored as an int, and the cast back does not check the value, so a number with no named
        /// InsertPositionType member comes back as that number.
        /// </summary>
        public InsertPositionType InsType
        {
            get { return (InsertPositionType)m_options->InsType; }
            set { m_options->InsType = (int)value; }
        }

        /// <summary>
        /// Both EPSG code properties are plain ints copied to and from the record with no range
        /// check.
        /// </summary>
        public int EPSG_PrjCrsID
        {
            get { return m_options->EPSG_PrjCrsID; }
            set { m_options->EPSG_PrjCrsID = value; }
        }

        public int Vertical_EPSG_PrjCrsID
        {
            get { return m_options->Vertical_EPSG_PrjCrsID; }
            set { m_options->Vertical_EPSG_PrjCrsID = value; }
        }

        /// <summary>
        /// InsX, InsY and InsZ, like the other double properties below, are written straight into
        /// the record; no unit or conversion is applied here.
        /// </summary>
        public double InsX
        {
            get { return m_options->InsX; }
            set { m_options->InsX = value; }
        }

        public double InsY
        {
            get { return m_options->InsY; }
            set { m_options->InsY = value; }
        }

        public double InsZ
        {
            get { return m_options->InsZ; }
            set { m_options->InsZ = value; }
        }

        public double TrueNorth
        {
            get { return m_options->TrueNorth; }
            set { m_options->TrueNorth = value; }
        }

        public double RotAtX
        {
            get { return m_options->RotAtX; }
            set { m_options->RotAtX = value; }
        }

        public double RotAtY
        {
            get { return m_options->RotAtY; }
            set { m_options->RotAtY = value; }
        }

        public double RefLocX
        {
            get { return m_options->RefLocX; }
            set { m_options->RefLocX = value; }
        }

        public double RefLocY
        {
            get { return m_options->RefLocY; }
            set { m_options->RefLocY = value; }
        }

        public double RefLocZ
        {
            get { return m_options->RefLocZ; }
            set { m_options->RefLocZ = value; }
        }

        /// <summary>
        /// The Min and Max values are six separate fields: each is set on its own, and the wrapper
        /// does not compare Min with Max.
        /// </summary>
        public double MinX
        {
            get { return m_options->MinX; }
            set { m_options->MinX = value; }
        }

        public double MinY
        {
            get { return m_options->MinY; }
            set { m_options->MinY = value; }
        }

        public double MinZ
        {
            get { return m_options->MinZ; }
            set { m_options->MinZ = value; }
        }

        public double MaxX
        {
            get { return m_options->MaxX; }
            set { m_options->MaxX = value; }
        }

        public double MaxY
        {
            get { return m_options->MaxY; }
            set { m_options->MaxY = value; }
        }

        public double MaxZ
        {
            get { return m_options->MaxZ; }
            set { m_options->MaxZ = value; }
        }

        /// <summary>
        /// IfcWriteHeaderOptionsControl fills its version list from this value and writes it back
        /// only when an item is selected.
        /// </summary>
        public string SchemaVersion
        {
            get { return NativeModule.GetText(m_options, "SchemaVersion"); }
            set { NativeModule.SetText(m_options, "SchemaVersion", value); }
        }

        /// <summary>
        /// The key passed to the native call matches the property name.
        /// IfcWriteHeaderOptionsControl finds these properties by name through reflection, so
        /// renaming one makes GetProperty return null and the page fail when it reads or writes
        /// that field.
        /// </summary>
        public string PreprocessorVersion
        {
            get { return NativeModule.GetText(m_options, "PreprocessorVersion"); }
            set { NativeModule.SetText(m_options, "PreprocessorVersion", value); }
        }

        public string SiteName
        {
            get { return NativeModule.GetText(m_options, "SiteName"); }
            set { NativeModule.SetText(m_options, "SiteName", value); }
        }

        public string BuildingName
        {
            get { return NativeModule.GetText(m_options, "BuildingName"); }
            set { NativeModule.SetText(m_options, "BuildingName", value); }
        }

        public string AuthorName
        {
            get { return NativeModule.GetText(m_options, "AuthorName"); }
            set { NativeModule.SetText(m_options, "AuthorName", value); }
        }

        public string OrganizationName
        {
            get { return NativeModule.GetText(m_options, "OrganizationName"); }
            set { NativeModule.SetText(m_options, "OrganizationName", value); }
        }

        public string OriginatingSystem
        {
            get { return NativeModule.GetText(m_options, "OriginatingSystem"); }
            set { NativeModule.SetText(m_options, "OriginatingSystem", value); }
        }

        public string AuthorizationName
        {
            get { return NativeModule.GetText(m_options, "AuthorizationName"); }
            set { NativeModule.SetText(m_options, "AuthorizationName", value); }
        }

        public string Desc
        {
            get { return NativeModule.GetText(m_options, "Desc"); }
            set { NativeModule.SetText(m_options, "Desc", value); }
        }

        public string AddressType
        {
            get { return NativeModule.GetText(m_options, "AddressType"); }
            set { NativeModule.SetText(m_options, "AddressType", value); }
        }

        /// <summary>
        /// The name InternalLocaltion is shared by the property, the native key and the settings
        /// page's Fields table, so all three must match.
        /// </summary>
        public string InternalLocaltion
        {
            get { return NativeModule.GetText(m_options, "InternalLocaltion"); }
            set { NativeModule.SetText(m_options, "InternalLocaltion", value); }
        }

        public string Address
        {
            get { return NativeModule.GetText(m_options, "Address"); }
            set { NativeModule.SetText(m_options, "Address", value); }
        }

        public string PostalBox
        {
            get { return NativeModule.GetText(m_options, "PostalBox"); }
            set { NativeModule.SetText(m_options, "PostalBox", value); }
        }

        public string Town
        {
            get { return NativeModule.GetText(m_options, "Town"); }
            set { NativeModule.SetText(m_options, "Town", value); }
        }

        public string Region
        {
            get { return NativeModule.GetText(m_options, "Region"); }
            set { NativeModule.SetText(m_options, "Region", value); }
        }

        public string PostalCode
        {
            get { return NativeModule.GetText(m_options, "PostalCode"); }
            set { NativeModule.SetText(m_options, "PostalCode", value); }
        }

        /// <summary>
        /// The settings page writes every text property on each UpdateToOptions call, empty text
        /// boxes included, so an empty string overwrites any earlier value.
        /// </summary>
        public string Country
        {
            get { return NativeModule.GetText(m_options, "Country"); }
            set { NativeModule.SetText(m_options, "Country", value); }
        }
    }
}
