// Stand-in for the model server program. It runs the model server stand-in (QuadriServer) on this machine
// at the port and web application a model's servers XML file names, until Enter is pressed.
//   QuadriServer.exe <name.Server.xml> [schema=model name@EPSG ...] [schema:feature catalogue file ...] [schema/project name ...]
// Each "schema=model name@EPSG" adds a model schema (its model kept in that coordinate system), each
// "schema:file" gives the schema the feature catalogue (type registry) of that file, each "schema/project name" a
// project of that schema.
using System;
using System.Globalization;
using System.Xml;

namespace QuadriServer
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("QuadriServer.exe <name.Server.xml> [schema=model name@EPSG ...] [schema/project name ...]");
                return 1;
            }

            var document = new XmlDocument();
            document.Load(args[0]);
            XmlNode server = document.SelectSingleNode("/Servers/Server") ?? document.SelectSingleNode("/Server");
            int port = int.Parse(server.SelectSingleNode("Port").InnerText, CultureInfo.InvariantCulture);
            XmlNode webApplication = server.SelectSingleNode("QMMName");

            using (var quadriServer = new QuadriBIMClientAPI.Server.QuadriServer(port, webApplication == null ? "" : webApplication.InnerText))
            {
                for (int i = 1; i < args.Length; i++)
                {
                    int schemaEnd = args[i].IndexOf('=');
                    int epsgStart = args[i].LastIndexOf('@');
                    if (schemaEnd > 0 && epsgStart > schemaEnd)
                    {
                        quadriServer.AddSchema(args[i].Substring(0, schemaEnd), args[i].Substring(schemaEnd + 1, epsgStart - schemaEnd - 1),
                            int.Parse(args[i].Substring(epsgStart + 1), CultureInfo.InvariantCulture), "");
                        continue;
                    }
                    int catalogueStart = args[i].IndexOf(':');
                    int projectStart = args[i].IndexOf('/');
                    if (catalogueStart > 0 && (projectStart < 0 || catalogueStart < projectStart))
                    {
                        var catalogue = new XmlDocument();
                        catalogue.Load(args[i].Substring(catalogueStart + 1));
                        XmlElement registry = catalogue.DocumentElement;
                        quadriServer.SetFeatureCatalogue(args[i].Substring(0, catalogueStart), int.Parse(registry.GetAttribute("id"), CultureInfo.InvariantCulture),
                            registry.GetAttribute("name"), registry.GetAttribute("standard"), registry.GetAttribute("version"),
                            DateTime.Parse(registry.GetAttribute("date"), CultureInfo.InvariantCulture));
                        continue;
                    }
                    if (projectStart > 0)
                    {
                        quadriServer.AddProject(args[i].Substring(0, projectStart), args[i].Substring(projectStart + 1), "");
                    }
                }

                quadriServer.Start();
                Console.WriteLine("Model server at {0}; Enter stops it.", quadriServer.Address);
                Console.ReadLine();
            }
            return 0;
        }
    }
}
