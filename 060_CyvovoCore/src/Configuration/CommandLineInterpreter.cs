/*
 * Parses command-line arguments into startup settings such as project, log and extension file
 * names, the start action and display flags. Interpret runs one pass over the given arguments. If
 * that pass names a batch file, it runs a second pass over that file's lines. Each argument is
 * split into a lowercased switch and a value. The base switches are tried first, and only
 * unrecognized ones go to the subclass's abstract InterpretArguments. The positions of recognized
 * arguments are recorded so that GetUnusedArgs can rebuild the remaining ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Cyvovo.Core.Application;
using Cyvovo.Core.AccessManagement;

namespace Cyvovo.Core.Configuration
{
    public abstract class CommandLineInterpreter
    {
        /// <summary>
        /// Returns true when the subclass recognizes the switch. It is only called for switches the
        /// base set does not handle.
        /// </summary>
        public abstract bool InterpretArguments(string type, string arg);

        /// <summary>
        /// Defaults show both the main form and the splash screen and take no start action, until
        /// switches such as --silent change them.
        /// </summary>
        protected CommandLineInterpreter()
        {
            ShowForm = true;
            ShowSplash = true;
            StartAction = StartActions.Nothing;
            IndexOfUsedArguments = new List<int>();
        }

        /// <summary>
        /// The batch file is read once, after the first pass. A -f found inside the batch file sets
        /// its name again but does not cause another read.
        /// </summary>
        public void Interpret(string[] args)
        {
            InterpretArguments(args);
            if (UsesBatchFile)
            {
                string[] batchArgs = ReadArgumentsFromFile(BatchFilename);
                InterpretArguments(batchArgs);
            }
        }

        /// <summary>
        /// Replaces Args and clears UsesBatchFile, so after a batch pass both describe the batch
        /// lines rather than the original arguments.
        /// </summary>
        protected void InterpretArguments(string[] args)
        {
            Args = args;
            UsesBatchFile = false;

            int i = 0;
            foreach (string arg in args)
            {
                int index = arg.IndexOf(':');
                string typeString = string.Empty;
                string type;

                // The split is at the first colon only, so "-P:C:\x.prj" gives type "-p" and value
                // "C:\x.prj". An argument without a colon is kept as the type unchanged, without
                // lowercasing, and gets an empty value.
                if (index >= 0)
                {
                    type = arg.Substring(0, index).ToLower();
                    typeString = arg.Substring(index + 1);
                }
                else
                {
                    type = arg;
                }

                // Base switches take precedence, so a subclass cannot reinterpret one of them.
                bool known = InterpretBaseArguments(type, typeString);
                if (!known)
                    known = InterpretArguments(type, typeString);
                if (known)
                    IndexOfUsedArguments.Add(i);

                i++;
            }
        }

        protected string[] Args { get; set; }

        public bool HasArgs => Args.Length > 0;

        protected List<int> IndexOfUsedArguments { get; set; }

        /// <summary>
        /// Joins unrecognized arguments with single spaces and wraps any argument containing a
        /// space in quotes. For example, with Args ["-p:a", "my file"] and index 0 used, the result
        /// is "\"my file\"".
        /// </summary>
        public string GetUnusedArgs()
        {
            StringBuilder sb = new StringBuilder();
            int i = 0;
            foreach (string arg in Args)
            {
                if (!IndexOfUsedArguments.Contains(i))
                {
                    sb.Append(" ");
                    if(arg.Contains(" "))
                        sb.Append('\"');
                    sb.Append(arg);
                    if(arg.Contains(" "))
                        sb.Append('\"');
                }
                i++;
            }
            return sb.ToString().TrimStart();
        }

        private bool InterpretBaseArguments(string type, string arg)
        {
            bool known = true;
            switch (type)
            {
                case "-f":
                    BatchFilename = EnvironmentBase.BuildFilename(arg);
                    UsesBatchFile = true;
                    break;
                case "-p":
                    ProjectFilename = EnvironmentBase.BuildFilename(arg);
                    break;
                case "-log":
                    LogFilename = EnvironmentBase.BuildFilename(arg);
                    break;
                case "-resetconfig":
                    ResetToDefaultConfiguration = true;
                    break;
                case "-a":
                case "--action":
                    // The action value is compared case-sensitively. An unrecognized value still
                    // counts as a known switch and leaves StartAction unchanged.
                    switch (arg)
                    {
                        case "new":
                            StartAction = StartActions.CreateNewProject;
                            break;
                        case "load":
                            StartAction = StartActions.Load;
                            break;
                        case "load_previous":
                        case "load_prev":
                            StartAction = StartActions.LoadPrevious;
                            break;
                    }
                    break;
                case "-nsp":
                case "--nosplash":
                    ShowSplash = false;
                    break;
                // Running without a form also suppresses the splash screen.
                case "--silent":
                case "--background":
                case "-bkgr":
                    ShowForm = false;
                    ShowSplash = false;
                    break;
                case "--debugmode":
                case "--showdevinfo":
                    ShowDeveloperInfo = true;
                    break;
                case "--showresourcekey":
                    ShowResourceKey = true;
                    break;
                case "--showitemid":
                    ShowItemId = true;
                    break;
                case "--login":
                    ShowLogin = true;
                    break;
                case "-e":
                case "--extensionfile":
                    ExtensionFileName = EnvironmentBase.BuildFilename(arg);
                    break;
                case "--smoketest":
                    SmokeTest = true;
                    break;
                default:
                    known = false;
                    break;
            }

            return known;
        }

        /// <summary>
        /// Each line becomes one argument as is, with no trimming or splitting on spaces. A missing
        /// file yields an empty array.
        /// </summary>
        protected string[] ReadArgumentsFromFile(string batchfileName)
        {
            List<string> lArgs = new List<string>();
            if (File.Exists(batchfileName))
            {
                using (StreamReader sr = new StreamReader(batchfileName))
                {
                    string line = sr.ReadLine();
                    while (line != null)
                    {
                        lArgs.Add(line);
                        line = sr.ReadLine();
                    }
                }
            }
            string[] args = new string[lArgs.Count];
            int j = 0;
            foreach (string s in lArgs)
            {
                args[j] = s;
                j++;
            }
            return args;
        }

        public string LogFilename { get; set; }
        public string ExtensionFileName { get; private set; }

        public bool ResetToDefaultConfiguration { get; private set; }

        public string ProjectFilename { get; private set; }

        protected string BatchFilename { get; set; }

        protected bool UsesBatchFile { get; set; }

        public StartActions StartAction { get; set; }

        public bool ShowSplash { get; set; }
        public bool ShowForm { get; set; }
        public bool ShowResourceKey { get; set; }
        public bool ShowDeveloperInfo { get; set; }
        public bool ShowItemId { get; set; }
        public bool ShowLogin { get; set; }
        public bool SmokeTest { get; set; }

        public string EnableFeatureFlag { get; set; }
    }
}
