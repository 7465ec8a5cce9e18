/*
 * Converts between steel-strap grid rows and the steel-strap model objects on a reference line.
 * Reading creates one SteelStrapEntry per model object. Saving builds a model object from each row
 * and adds it to the line. Validation builds temporary model objects, keys them by object id so
 * validator messages reach the right row, and returns the error count. Model objects built here
 * are passed to DisposeElements once used.
 */
using System.Collections.Generic;

using wrappers = structure;

namespace PriveLiaClassLibrary.RockSupport
{
    class SteelStrapEntryMaker : GridEntryMaker
    {
        public override GridEntry MakeEntry()
        {
            return new SteelStrapEntry();
        }

        public override GridEntry MakeEntry(GridEntry template)
        {
            SteelStrapEntry entry = new SteelStrapEntry();
            // A template that is not a SteelStrapEntry makes the cast throw InvalidCastException.
            entry.InitializeWithValuesFrom((SteelStrapEntry)template);
            return entry;
        }

        public override List<GridEntry> ReadEntries(wrappers::RefLine refLine)
        {
            List<GridEntry> result = new List<GridEntry>();
            foreach (wrappers::BaseSteelStrap steelStrap in refLine.GetSteelStraps())
            {
                result.Add(new SteelStrapEntry(steelStrap));
            }
            return result;
        }

        public override void SaveEntries(wrappers::RefLine refLine, List<GridEntry> entries)
        {
            List<wrappers::BaseSteelStrap> steelStraps = new List<wrappers::BaseSteelStrap>();
            // Every row is converted before any is added to the line. A row of another GridEntry
            // type throws in the foreach cast before the line changes.
            foreach (SteelStrapEntry entry in entries)
            {
                steelStraps.Add(entry.MakeModelObject());
            }
            foreach (wrappers::BaseSteelStrap steelStrap in steelStraps)
            {
                refLine.AddSteelStrap(steelStrap);
            }
            DisposeElements(steelStraps);
        }

        public override int ValidateEntries(wrappers::RefLine refLine, List<GridEntry> entries)
        {
            // The lookup links each temporary model object's id to its row, so
            // ApplyValidationErrors can attach messages to that row. Dictionary.Add throws if two
            // objects report the same id.
            Dictionary<long, GridEntry> lookup = new Dictionary<long, GridEntry>();
            List<wrappers::BaseSteelStrap> elements = new List<wrappers::BaseSteelStrap>();
            foreach (SteelStrapEntry entry in entries)
            {
                // Old messages are cleared first, so only this run's findings remain on the row.
                entry.ClearErrorMessages();
                wrappers::BaseSteelStrap element = entry.MakeModelObject();
                elements.Add(element);
                lookup.Add(element.GetObjectId(), entry);
            }

            int nErrors = ApplyValidationErrors(lookup, wrappers::RockSupportValidator.ValidateSteelStraps(refLine, elements));

            DisposeElements(elements);
            return nErrors;
        }
    }
}
