/*
 * Moves shotcrete data between the grid and a reference line. ReadEntries wraps each BaseShotCrete
 * of a RefLine in a ShotCreteEntry. SaveEntries and ValidateEntries turn the entries back into
 * temporary model objects, hand them to the reference line or to RockSupportValidator, and then
 * dispose of them. Each entry passed in must be a ShotCreteEntry, or the casts throw.
 */
using System.Collections.Generic;
using structure;

namespace PriveLiaClassLibrary.RockSupport
{
    class ShotCreteEntryMaker : GridEntryMaker
    {
        public override GridEntry MakeEntry()
        {
            return new ShotCreteEntry();
        }

        /// <summary>
        /// The new entry gets only what InitializeWithValuesFrom copies from the template, which
        /// must be a ShotCreteEntry.
        /// </summary>
        public override GridEntry MakeEntry(GridEntry template)
        {
            var entry = new ShotCreteEntry();
            entry.InitializeWithValuesFrom((ShotCreteEntry)template);
            return entry;
        }

        public override List<GridEntry> ReadEntries(RefLine refLine)
        {
            var entries = new List<GridEntry>();
            foreach (var sc in refLine.GetShotCretes())
                entries.Add(new ShotCreteEntry(sc));

            return entries;
        }

        /// <summary>
        /// All model objects are built before any is added, so a failing cast on a later entry
        /// stops the save before the reference line is touched.
        /// </summary>
        public override void SaveEntries(RefLine refLine, List<GridEntry> entries)
        {
            var shotCretes = new List<BaseShotCrete>();
            foreach(var entry in entries)
            {
                shotCretes.Add(((ShotCreteEntry)entry).MakeModelObject());
            }

            foreach(var shotCrete in shotCretes)
                refLine.AddShotCrete(shotCrete);

            DisposeElements(shotCretes);
        }

        /// <summary>
        /// Errors are cleared first, so each run starts fresh. The id-to-entry map routes
        /// validation results, keyed by model object id, back to their rows, and Dictionary.Add
        /// throws if two objects report the same id. The method returns the count from
        /// ApplyValidationErrors.
        /// </summary>
        public override int ValidateEntries(RefLine refLine, List<GridEntry> entries)
        {
            var idToEntry = new Dictionary<long, GridEntry>();
            var shotCretes = new List<BaseShotCrete>();
            foreach(var entry in entries)
            {
                entry.ClearErrorMessages();
                var shc = ((ShotCreteEntry)entry).MakeModelObject();
                shotCretes.Add(shc);
                idToEntry.Add(shc.GetObjectId(), entry);
            }

            var resultsValidationShotCrete = RockSupportValidator.ValidateShotCretes(refLine, shotCretes);
            int validEntryCount = ApplyValidationErrors(idToEntry, resultsValidationShotCrete);
            // The temporary objects are disposed of only after their results have been applied to
            // the entries.
            DisposeElements(shotCretes);

            return validEntryCount;
        }
    }
}
