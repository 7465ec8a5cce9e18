using Cyvovo.Novapoint.Forms;

namespace Cyvovo.Beldalio.Forms
{
    /// <summary>
    /// Method to validate the new model to be created.
    /// </summary>
    /// <param name="newModelArgs">The new model arguments.</param>
    /// <returns>The validation result</returns>
    public delegate ModelValidationResult ModelValidation(NewModelArgs newModelArgs);

    /// <summary>
    /// Validation result of new model to be created.
    /// </summary>
    public enum ModelValidationResult
    {
        /// <summary>
        /// AllOk is the only value that lets the model be created; the others name the reason it is
        /// refused.
        /// </summary>
        AllOk,
        ModelAlreadyExists,
        InvalidCharacters,
        DriveNotFound,
        PathTooLong,
        UNCPathNotSupported,
        InvalidPathFormat
    }
}
