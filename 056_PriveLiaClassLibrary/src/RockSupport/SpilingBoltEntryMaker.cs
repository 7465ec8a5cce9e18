/*
 * Moves spiling bolt groups between the grid and a reference line. ReadEntries turns each group
 * from GetRockSupportSpilingBoltGroups into a SpilingBoltEntry. SaveEntries converts every entry
 * to a new RockSupportBoltGroup and adds it to the line. ValidateEntries converts the entries,
 * runs RockSupportValidator, and maps its results back to the rows through object ids before
 * disposing of the temporary groups. FromModelObject and ToModelObject are the conversion points
 * these methods share.
 */
using System.Collections.Generic;
using structure;

namespace PriveLiaClassLibrary.RockSupport
{
    class SpilingBoltEntryMaker : GridEntryMaker
    {
        public override GridEntry MakeEntry()
        {
            return new SpilingBoltEntry();
        }

        /// <summary>
        /// The template must be a SpilingBoltEntry, and only its date reaches the new row.
        /// </summary>
        public override GridEntry MakeEntry(GridEntry template)
        {
             var entry = new SpilingBoltEntry();
             entry.InitializeWithValuesFrom((SpilingBoltEntry)template);
             return entry;
        }

        protected SpilingBoltEntry FromModelObject(RockSupportBoltGroup bg)
        {
            return new SpilingBoltEntry(bg);
        }

        protected RockSupportBoltGroup ToModelObject(SpilingBoltEntry entry)
        {
            return entry.MakeModelObject();
        }

        public override List<GridEntry> ReadEntries(RefLine refLine)
        {
            var entries = new List<GridEntry>();
            foreach (var bg in refLine.GetRockSupportSpilingBoltGroups())
                entries.Add(FromModelObject(bg));

            return entries;
        }

        /// <summary>
        /// All groups are built before any is added, so a failing cast stops the save before the
        /// reference line changes.
        /// </summary>
        public override void SaveEntries(RefLine refLine, List<GridEntry> entries)
        {
            var bgs = new List<RockSupportBoltGroup>();
            foreach(var entry in entries)
            {
                bgs.Add(ToModelObject((SpilingBoltEntry)entry));
            }

            foreach(var bg in bgs)
                refLine.AddRockSupportBoltGroup(bg);

            DisposeElements(bgs);
        }

        /// <summary>
        /// Errors are cleared and each entry is converted and registered under its group's object
        /// id; a duplicate id makes Dictionary.Add throw. The results are applied by id, and the
        /// method returns the valid count from ApplyValidationErrors.
        /// </summary>
        public override int ValidateEntries(RefLine refLine, List<GridEntry> entries)
        {
            var idToEntry = new Dictionary<long, GridEntry>();
            var boltGroups = new List<RockSupportBoltGroup>();
            foreach (var entry in entries)
            {
                entry.ClearErrorMessages();
                var bg = ToModelObject((SpilingBoltEntry)entry);
                boltGroups.Add(bg);
                idToEntry.Add(bg.GetObjectId(), entry);
            }

            var resultsValidationRockSupportBoltGroup =
                RockSupportValidator.ValidateRockSupportBoltGroups(refLine, boltGroups);
            int validEntryCount = ApplyValidationErrors(idToEntry, resultsValidationRockSupportBoltGroup);
            // The groups are disposed of only after the errors have been applied to the entries.
            DisposeElements(boltGroups);

            return validEntryCount;
        }
    }
}
