/*
 * Pairs a file name and an argument string, both fixed at construction; the first constructor
 * parameter becomes FileName.
 */
using System;

namespace Cyvovo.Novapoint.Forms
{
    internal class StartAutoCadArgs
    
  {
        public StartAutoCadArgs(String lancher, String args)
        {
            this.FileName = lancher;
            this.Arguments = args;
        }
        public String Arguments { get; private set; }
        public String FileName { get; private set; }
    }
}
