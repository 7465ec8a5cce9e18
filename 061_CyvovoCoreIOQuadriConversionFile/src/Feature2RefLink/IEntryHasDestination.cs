/*
 * Contract for XML entries that own an indexed, editable list of Destination children;
 * SrcAttributeType and SrcNameValue both implement it.
 */
namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler.Feature2RefLink
{
    public interface IEntryHasDestination
    {
        int NumberOfDestination { get; }

        Destination GetDestination(int i);

        void RemoveDestination(Destination des);

        void RemoveDestinationAt(int i);

        Destination AddDestination();
    }
}
