/*
 * Converts between wire-mesh grid rows and the wire-mesh model objects on a reference line.
 * Reading creates one WireMeshEntry per model object. Saving builds a model object from every row
 * and adds each to the line. Validation builds temporary model objects, maps their ids to rows so
 * validator messages reach the right row, and returns the error count. Model objects built here go
 * to DisposeElements once used.
 */
using System.Collections.Generic;

using wrappers = structure;

namespace PriveLiaClassLibrary.RockSupport
{
    class WireMeshEntryMaker : GridEntryMaker
    {
        public override GridEntry MakeEntry()
        {
            return new WireMeshEntry();
        }

        public override GridEntry MakeEntry(GridEntry template)
        {
            WireMeshEntry entry = new WireMeshEntry();
            // A template that is not a WireMeshEntry makes the cast throw InvalidCastException.
            entry.InitializeWithValuesFrom((WireMeshEntry)template);
            return entry;
        }

        public override List<GridEntry> ReadEntries(wrappers::RefLine refLine)
        {
            List<GridEntry> result = new List<GridEntry>();
            foreach (wrappers::BaseWireMesh wireMesh in refLine.GetWireMeshes())
            {
                // The rows keep the order in which GetWireMeshes yields the objects.
                result.Add(new WireMeshEntry(wireMesh));
            }
            return result;
        }

        public override void SaveEntries(wrappers::RefLine refLine, List<GridEntry> entries)
        {
            List<wrappers::BaseWireMesh> wireMeshes = new List<wrappers::BaseWireMesh>();
            // All rows are converted before the first add, so a wrong-typed row throws in the
            // foreach cast before the line changes.
            foreach (WireMeshEntry entry in entries)
            {
                wireMeshes.Add(entry.MakeModelObject());
            }
            foreach (wrappers::BaseWireMesh wireMesh in wireMeshes)
            {
                refLine.AddWireMesh(wireMesh);
            }
            DisposeElements(wireMeshes);
        }

        public override int ValidateEntries(wrappers::RefLine refLine, List<GridEntry> entries)
        {
            Dictionary<long, GridEntry> lookup = new Dictionary<long, GridEntry>();
            List<wrappers::BaseWireMesh> elements = new List<wrappers::BaseWireMesh>();
            foreach (WireMeshEntry entry in entries)
            {
                // Old messages are cleared so each validation run starts from a clean row.
                entry.ClearErrorMessages();
                wrappers::BaseWireMesh element = entry.MakeModelObject();
                elements.Add(element);
                // Links each model object's id to its row. Dictionary.Add throws if two objects
                // report the same id.
                lookup.Add(element.GetObjectId(), entry);
            }

            int nErrors = ApplyValidationErrors(lookup, wrappers::RockSupportValidator.ValidateWireMeshes(refLine, elements));

            DisposeElements(elements);
            return nErrors;
        }
    }
}
