/*
 * Converts between sprayed-rib grid rows and the sprayed-rib model objects stored on a reference
 * line. Reading wraps each model object from the line in a SprayedRibsEntry. Saving turns every
 * row back into a model object and adds it to the line. Validation builds temporary model objects,
 * runs the rock support validator over them, and maps its findings back to the rows by object id.
 * Every model object built for saving or validation is passed to DisposeElements once it has been
 * used.
 */
using System;
using System.Collections.Generic;

using wrappers = structure;

namespace PriveLiaClassLibrary.RockSupport
{
    class SprayedRibsEntryMaker : GridEntryMaker
    {
        public override GridEntry MakeEntry()
        {
            return new SprayedRibsEntry();
        }

        private string ChangeCommasIntoDots(string oldString)
        {
            return oldString.Replace(",", ".");
        }

        /// <summary>
        /// The template must be a SprayedRibsEntry. Any other GridEntry makes the cast throw
        /// InvalidCastException before the new entry is returned.
        /// </summary>
        public override GridEntry MakeEntry(GridEntry template)
        {
            SprayedRibsEntry entry = new SprayedRibsEntry();
            entry.InitializeWithValuesFrom((SprayedRibsEntry)template);
            return entry;
        }

        /// <summary>
        /// Wraps a model object in a grid row by way of the SprayedRibsEntry constructor.
        /// ReadEntries uses it once for each object on the line.
        /// </summary>
        protected SprayedRibsEntry FromModelObject(structure.BaseSprayedRibs sr)
        {
            return new SprayedRibsEntry(sr);
        }

        protected structure.BaseSprayedRibs ToModelObject(SprayedRibsEntry entry)
        {
            return entry.MakeModelObject();
        }

        public override List<GridEntry> ReadEntries(wrappers::RefLine refLine)
        {
            List<GridEntry> result = new List<GridEntry>();
            // The rows come back in the order GetSprayedRibs yields the objects. An empty
            // collection gives an empty list.
            foreach (wrappers::BaseSprayedRibs sr in refLine.GetSprayedRibs())
            {
                result.Add(FromModelObject(sr));
            }
            return result;
        }

        public override void SaveEntries(wrappers::RefLine refLine, List<GridEntry> entries)
        {
            List<wrappers::BaseSprayedRibs> sprayedRibs = new List<wrappers::BaseSprayedRibs>();
            // The foreach casts each GridEntry to SprayedRibsEntry. All rows are converted before
            // any is added, so a wrong-typed row throws before the reference line is changed.
            foreach (SprayedRibsEntry entry in entries)
            {
                sprayedRibs.Add(ToModelObject(entry));
            }
            foreach (wrappers::BaseSprayedRibs bSr in sprayedRibs)
            {
                refLine.AddSprayedRibs(bSr);
            }
            // DisposeElements is called only after every object has been added to the line.
            DisposeElements(sprayedRibs);
        }

        public override int ValidateEntries(wrappers::RefLine refLine, List<GridEntry> entries)
        {
            // Maps each temporary model object's id back to the row it came from. This lets
            // ApplyValidationErrors attach each validator message to the matching grid row.
            Dictionary<long, GridEntry> lookup = new Dictionary<long, GridEntry>();
            List<wrappers::BaseSprayedRibs> elements = new List<wrappers::BaseSprayedRibs>();
            foreach (SprayedRibsEntry entry in entries)
            {
                // Old messages are cleared first, so a row that now passes shows no stale errors.
                entry.ClearErrorMessages();
                wrappers::BaseSprayedRibs element = ToModelObject(entry);
                elements.Add(element);
                // Dictionary.Add throws ArgumentException if two model objects report the same id.
                lookup.Add(element.GetObjectId(), entry);
            }

            // The count that ApplyValidationErrors returns is passed straight back to the caller.
            int nErrors = ApplyValidationErrors(lookup, wrappers::RockSupportValidator.ValidateSprayedRibs(refLine, elements));

            DisposeElements(elements);
            return nErrors;
        }
    }
}
