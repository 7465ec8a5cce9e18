/*
 * Turns an XML project listing into EasyAccessProject objects, one for each "Project" element at
 * any depth. Every attribute value is HTML-decoded, so "&amp;" becomes "&". The project-level
 * attributes and the QMSModel and QMSProject elements are required. VDC models and OSGJS
 * presentations are parsed alike: an entry without Guid, Name or Url is dropped. Enabled defaults
 * to true and DateStamp to DateTime.MinValue.
 */
namespace Cyvovo.Beldalio.Extensions.EasyAccess
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using CyvovoWebServices.VPS.Models.EasyAccess;
    using Cyvovo.Core.AccessManagement;
    using System.Net;

    public static class EasyAccessMappingHelper
    {
        public static List<EasyAccessProject> MapToEasyAccessProjectDisplays(XElement input)
        {
            // Descendants matches nested Project elements too. A missing Name or ID attribute, or
            // a missing QMSModel or QMSProject element, throws a NullReferenceException that
            // aborts the whole list.
            return input.Descendants("Project").Select(p => new EasyAccessProject
            {
                Name = WebUtility.HtmlDecode(p.Attribute("Name").Value),
                Id = WebUtility.HtmlDecode(p.Attribute("ID").Value),
                VDCModels = ParseVDCModels(p),
                OSGJSPresentations = ParseOSGJSPresentations(p),
                QmsModelGuid = WebUtility.HtmlDecode(p.Element("QMSModel").Attribute("Guid").Value),
                QmsProjectId = WebUtility.HtmlDecode(p.Element("QMSProject").Attribute("Id").Value)
            }).ToList();
        }

        private static List<OSGJSPresentation> ParseOSGJSPresentations(XElement input)
        {
            // When the Presentations element is absent, the result is null instead of an empty
            // list, so callers must check for null.
            var presentations = input.Element("Presentations");
            if (presentations != null)
            {
                // Every child element counts, whatever its name; the where clauses drop any child
                // that lacks one of the three attributes.
                return (from osgjsPresentation in presentations.Elements()
                        let guidAttribute = osgjsPresentation.Attribute("Guid")
                        where guidAttribute != null
                        let nameAttribute = osgjsPresentation.Attribute("Name")
                        where nameAttribute != null
                        let urlAttribute = osgjsPresentation.Attribute("Url")
                        where urlAttribute != null
                        select new OSGJSPresentation
                        {
                            Guid = WebUtility.HtmlDecode(guidAttribute.Value),
                            Name = WebUtility.HtmlDecode(nameAttribute.Value),
                            Url = WebUtility.HtmlDecode(urlAttribute.Value),
                            Enabled = ParseEnabledAttribute(osgjsPresentation),
                            DateStamp = ParseDateStamp(osgjsPresentation)
                        }).ToList();
            }
            return null;
        }

        private static List<VDCModel> ParseVDCModels(XElement input)
        {
            // Mirrors ParseOSGJSPresentations for the children of the VDC element, including the
            // null result when that element is missing.
            var vdc = input.Element("VDC");
            if (vdc != null)
            {
                return (from vdcmodel in vdc.Elements()
                        let guidAttribute = vdcmodel.Attribute("Guid")
                        where guidAttribute != null
                        let nameAttribute = vdcmodel.Attribute("Name")
                        where nameAttribute != null
                        let urlAttribute = vdcmodel.Attribute("Url")
                        where urlAttribute != null
                        select new VDCModel
                        {
                            Guid = WebUtility.HtmlDecode(guidAttribute.Value),
                            Name = WebUtility.HtmlDecode(nameAttribute.Value),
                            Url = WebUtility.HtmlDecode(urlAttribute.Value),
                            Enabled = ParseEnabledAttribute(vdcmodel),
                            DateStamp = ParseDateStamp(vdcmodel)
                        }).ToList();
            }
            return null;
        }

        private static bool ParseEnabledAttribute(XElement input)
        {
            // A missing attribute and an unparseable value such as "yes" both give true.
            // bool.TryParse accepts "True" or "false" in any casing.
            var attribute = input.Attribute("Enabled");
            if (attribute != null)
            {
                bool parsedEnabled;
                if (bool.TryParse(attribute.Value, out parsedEnabled))
                {
                    return parsedEnabled;
                }

                return true;
            }

            return true;
        }

        private static DateTime ParseDateStamp(XElement input)
        {
            // Uses the current culture, so "03/04/2020" parses differently by locale. A missing or
            // unparseable value gives DateTime.MinValue, which callers can treat as "no date".
            var attribute = input.Attribute("DateStamp");
            if (attribute == null)
            {
                return DateTime.MinValue;
            }

            DateTime parsedDateStamp;
            if (!DateTime.TryParse(attribute.Value, out parsedDateStamp))
            {
                return DateTime.MinValue;
            }

            return parsedDateStamp;
        }
    }
}
