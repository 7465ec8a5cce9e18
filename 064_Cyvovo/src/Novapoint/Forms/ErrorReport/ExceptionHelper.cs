using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Cyvovo.Novapoint.Forms.ErrorReport
{
    /// <summary>
    /// Helpers for error reports.
    /// </summary>
    public static class ExceptionHelper
    {
        /// <summary>
        /// A hash that is the same for every occurrence of one fault, so reports of it can be grouped:
        /// it is taken over the type of the base exception and the methods on its stack, leaving out
        /// the message, file names and line numbers.
        /// </summary>
        public static string GetExceptionHashCodeString(Exception exception)
        {
            if (exception == null)
            {
                throw new ArgumentNullException(nameof(exception));
            }

            var baseException = exception.GetBaseException();
            var frames = (baseException.StackTrace ?? string.Empty)
                .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(line => Regex.Replace(line.Trim(), @"\s+in\s+.*$|\s+\[0x[0-9a-f]+\].*$", string.Empty));
            var text = baseException.GetType().FullName + "|" + string.Join("|", frames);

            using (var sha = SHA1.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text));
                return string.Concat(hash.Select(b => b.ToString("x2")));
            }
        }

        /// <summary>The version of the running program.</summary>
        public static string GetAssemblyVersion()
        {
            var assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            return assembly.GetName().Version.ToString();
        }
    }
}
