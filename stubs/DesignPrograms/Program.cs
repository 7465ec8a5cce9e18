// Stand-in for the external design programs (the road, railway and waterway design module and its
// support programs, the water and sewer program's support program and the intersection program) that the
// design tools start with a mode and a task. It makes no design: it reports what it was asked to do, writes
// the answer files the tools read back in their empty form (or holding only what its arguments and input
// files give) and ends with exit code 0, which the tools read as "done, the task's options unchanged".
using System;
using System.IO;
using System.Reflection;
using System.Xml;

namespace DesignPrograms
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string name = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location);
            Console.WriteLine("{0} (stand-in): {1}", name, string.Join(" ", args));

            if (args.Length == 3 && args[0] == "/MAKE_FILE")
                WriteWaterSewerProjectInfo(args[1], args[2]);
            else if (args.Length == 3 && args[0] == "/PIPE_VOLUME_SUBTRACTION")
                WritePipeVolumes(args[1], args[2]);
            else
                WriteDesignModuleAnswer(Value(args, "-mode"), Value(args, "-param"));
            return 0;
        }

        /// <summary>
        /// The value after the last occurrence of the switch; null when it is not given.
        /// </summary>
        private static string Value(string[] args, string name)
        {
            int index = Array.LastIndexOf(args, name);
            return index >= 0 && index + 1 < args.Length ? args[index + 1] : null;
        }

        /// <summary>
        /// The water and sewer project info (/MAKE_FILE project output): the project's folder as the source
        /// directory, with no configuration files and no trenches.
        /// </summary>
        private static void WriteWaterSewerProjectInfo(string projectFile, string outputFile)
        {
            var document = new XmlDocument();
            XmlElement root = document.CreateElement("WsModel");
            root.SetAttribute("sourcedirectorypath", Path.GetDirectoryName(Path.GetFullPath(projectFile)));
            root.AppendChild(document.CreateElement("Configuration")).AppendChild(document.CreateElement("Files"));
            root.AppendChild(document.CreateElement("Trenches"));
            document.AppendChild(root);
            document.Save(outputFile);
        }

        /// <summary>
        /// The pipe volumes of a trench (/PIPE_VOLUME_SUBTRACTION output trench): the trench, named by the
        /// Base64 text of its GUID as given, with no sections.
        /// </summary>
        private static void WritePipeVolumes(string outputFile, string trench)
        {
            var document = new XmlDocument();
            XmlElement trenches = document.CreateElement("Trenches");
            XmlElement element = document.CreateElement("Trench");
            element.SetAttribute("TrenchTaskGUID", trench);
            element.AppendChild(document.CreateElement("Sections"));
            trenches.AppendChild(element);
            document.AppendChild(document.CreateElement("PipeVolumeInTrenches")).AppendChild(trenches);
            document.Save(outputFile);
        }

        /// <summary>
        /// The files the design module writes to the temporary folder for the modes whose answer the tools
        /// read: the task's properties (9900) and the design standard lists (2101, 2102, 2103 with the country
        /// code as -param) empty, and a km conversion (8004) giving back its input unchanged, as there is no
        /// km table.
        /// </summary>
        private static void WriteDesignModuleAnswer(string mode, string param)
        {
            string temp = Path.GetTempPath();
            switch (mode)
            {
                case "9900":
                    File.WriteAllText(Path.Combine(temp, "RoadModelProperties.tmp"), string.Empty);
                    break;
                case "2101":
                    File.WriteAllText(Path.Combine(temp, "RoadDesignStandards.tmp"), string.Empty);
                    break;
                case "2102":
                    File.WriteAllText(Path.Combine(temp, "RoadDesignDefault.tmp"), string.Empty);
                    break;
                case "2103":
                    File.WriteAllText(Path.Combine(temp, (param ?? string.Empty) + "_RoadDesignClassifications.tmp"), string.Empty);
                    break;
                case "8004":
                    if (param != null)
                        File.WriteAllLines(Path.Combine(temp, "Railway_KM_Station.tmp"),
                            new[] { "KMValueInput/" + param, "KMValueResult/" + param, "KMValueContinous/" + param });
                    break;
            }
        }
    }
}
