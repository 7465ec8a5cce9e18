using System.Globalization;
namespace Cyvovo.Core.Application
{
    /// <summary>
    /// An interface implemented by a class having environment feedback.
    /// </summary>
    public interface IEnvironmentIO
    {
        /// <summary>
        /// The current or preferably chosen language culture in the user interface.
        /// </summary>
        CultureInfo AppLanguageCulture
        {
            // Implementations decide which culture is used when the user has chosen none.
            get;
        }

        /// <summary>
        /// The country code from the culture info.
        /// </summary>
        /// <seealso cref="AppLanguageCulture"/>
        string CountryCode
        {
            // Comes from the culture, so it depends on AppLanguageCulture.
            get;
        }
    }
}
