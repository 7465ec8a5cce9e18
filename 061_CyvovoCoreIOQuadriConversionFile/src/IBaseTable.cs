/*
 * Contracts for a countable, indexed table of XML-backed entries that can be created and removed,
 * and for entries that expose their table.
 */
namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    public interface IBaseTable: IXmlEntry
    {
        int   Count    { get; }

        IBaseTableEntry getEntry(int index);
        void            removeEntry(int index);
        void            removeEntry(BaseTableEntry entry);

        IBaseTableEntry createEntry();
    }

    public interface IBaseTableEntry: IXmlEntry
    {
        BaseTable Table { get; }
    }
}
