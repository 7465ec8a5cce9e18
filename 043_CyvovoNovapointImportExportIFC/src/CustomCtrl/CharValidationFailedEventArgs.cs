/*
 * Declares a validation-failure handler delegate and integer or real input kinds.
 */
namespace CustomCtrl
{
    public delegate void CharValidationFailedEventHandler(object sender, CharValidationFailedEventArgs e);

    public enum ValidationType
    {
        InputInteger = 1,
        InputReal = 2
    }
}
