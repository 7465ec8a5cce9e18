using System.Globalization;
using System.Threading;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// The culture the user interface is shown in.
    /// </summary>
    public sealed class Culture
    {
        private Culture()
        {
        }

        public static Culture Instance { get; } = new Culture();

        /// <summary>
        /// The UI culture of the application's (main) thread.
        /// </summary>
        public CultureInfo ApplicationCulture
        {
            get { return Thread.CurrentThread.CurrentUICulture; }
        }
    }
}
