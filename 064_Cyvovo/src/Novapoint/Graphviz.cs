/*
 * Renders a graph file to SVG with the Graphviz dot program, killing dot if it runs longer than
 * one minute.
 */
using System.Configuration;
using System.IO;
using System.Diagnostics;
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint
{
    public class GraphViz
    {
        public static bool GeneratePicture(string filename, string pictureFileName)
        {
            // The setting GraphVizDot names another dot program (e.g. the one the system installs).
            var dotfile = Path.Combine(EnvironmentBase.AppPath, ConfigurationManager.AppSettings["GraphVizDot"] ?? "3rdParty\\GraphViz\\dot.exe");

            var graphVizProcess = new Process();
            // Quoting both paths keeps names with spaces as single arguments.
            graphVizProcess.StartInfo = new ProcessStartInfo(dotfile, string.Format("-Tsvg \"{0}\" -o \"{1}\"", filename, pictureFileName));
            graphVizProcess.StartInfo.UseShellExecute = false;
            graphVizProcess.StartInfo.CreateNoWindow = true;
            graphVizProcess.Start();

            // The wait is in milliseconds; true means only that dot exited in time, as its exit
            // code is not checked.
            if (!graphVizProcess.WaitForExit(60000))
            {
                graphVizProcess.Kill();
                return false;
            }
            return true;
        }

    }
}
