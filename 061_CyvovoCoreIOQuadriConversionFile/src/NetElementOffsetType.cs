/*
 * Three offset kinds (startOfDesignCurve, attribute and constance), with implicit values 0 to 2.
 */
namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    public enum NetElementOffsetType
    {
        startOfDesignCurve,
        attribute,
        constance
    }
}
