namespace Cyvovo.Novapoint.ImportExport.KOF
{
    /// <summary>
    /// What a read KOF file's block 08 asks of the import: which of the groups 100, 101 and 111
    /// were named by a group record (08) of the file, each to get its own group task.
    /// </summary>
    internal struct KofImportImpl
    {
        public bool HandleGroup100;
        public bool HandleGroup101;
        public bool HandleGroup111;
    }
}
