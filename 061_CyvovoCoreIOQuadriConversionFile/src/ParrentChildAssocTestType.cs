/*
 * Three parent/child placements across Src and Des, with implicit values 0 to 2.
 */
namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    public enum ParrentChildAssocTestType
    {
        parentInSrcChildInSrc,
        parentInDesChildInSrc,
        parentInDesChildInDes
    }
}
