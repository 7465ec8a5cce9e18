/*
 * Six ref-link part kinds with explicit values 0 to 5, so each stored number stays fixed even if
 * members are reordered.
 */
namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler.Feature2RefLink
{
    public enum RefLinkPartTypeEnum
    {
        refLinkPart = 0,
        connectionRefLinkPart = 1,
        detailedRefLinkPart = 2,
        mainRefLinkPart = 3,
        mainConnectionRefLinkPart = 4,
        detailedConnectionRefLinkPart = 5
    }
}
