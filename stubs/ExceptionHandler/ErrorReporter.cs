// Stand-in for the crash report client the program sends its error reports with. There is no crash report server
// on this machine: a plain stand-in, it takes the report and sends it nowhere.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ExceptionHandler
{
    /// <summary>Registers the program's failures as error reports.</summary>
    public class ErrorReporter
    {
        /// <summary>Registers a report of <paramref name="exception"/> with the files to send along; nothing is sent.</summary>
        public Task RegisterError(string message, Exception exception, List<string> attachedFiles, string exceptionHash,
            bool alreadyHandled, string description, string contact)
        {
            return Task.FromResult(0);
        }
    }
}
