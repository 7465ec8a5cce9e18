// Stand-in for the external design programs (the road, railway and waterway design module and its
// support programs) that the design tools start with a mode and a task: it reports what it was asked to
// do and ends with exit code 0, which the tools read as "done, the task's options unchanged".
using System;
using System.IO;
using System.Reflection;

namespace DesignPrograms
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string name = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location);
            Console.WriteLine("{0} (stand-in): {1}", name, string.Join(" ", args));
            return 0;
        }
    }
}
