using System;
using System.Collections.Generic;
using structure;

namespace PriveLiaClassLibrary
{
    namespace RockSupport
    {
        /// <summary>
        /// Factory Class for Injection Grid Entries.
        /// </summary>
        class InjectionEntryMaker : GridEntryMaker
        {
            /// <summary>
            /// Creates an empty grid entry.
            /// </summary>
            /// <returns>The new entry, to be used in input grid.</returns>
            public override GridEntry MakeEntry()
            {
                return new InjectionEntry();
            }
            /// <summary>
            /// Creates a new empty grid entry; the template values are not copied.
            /// Used when creating a new entry that will be displayed in the Output grid.
            /// </summary>
            /// <param name="template">An object with type InjectionEntry.</param>
            /// <returns>
            /// The new entry, to be used in the out tables.
            ///</returns>
            public override GridEntry MakeEntry(GridEntry template)
            {
                // The template is ignored, and the new row starts with default values.
                return new InjectionEntry();
            }
            /// <summary>
            /// Creates a list of grid entries based on Injections from the database.
            /// </summary>
            /// <param name="refLine">The RefLine from which to retrive the entries.</param>
            /// <returns>The list of grid entries.</returns>
            public override List<GridEntry> ReadEntries(RefLine refLine)
            {
                List<GridEntry> entries = new List<GridEntry>();

                // One grid row is made per stored injection, in the order the RefLine returns
                // them.
                List<BaseInjection> injections = refLine.GetInjections();

                foreach (BaseInjection injection in injections)
                {

                    entries.Add(new InjectionEntry(injection));

                }

                return entries;
            }
            /// <summary>
            /// Saves the current values in a list of grid entries to the database.
            /// </summary>
            /// <param name="refLine">The RefLine to which to save the values.</param>
            /// <param name="entries">The grid entries whose values should be saved.</param>
            public override void SaveEntries(RefLine refLine, List<GridEntry> entries)
            {

                List<BaseInjection> models = new List<BaseInjection>();

                foreach (GridEntry entry in entries)
                {
                    // The cast throws InvalidCastException if the list holds any entry of another
                    // type.
                    models.Add(((InjectionEntry)entry).MakeModelObject());
                }

                // Injections are added in the order BaseInjection compares them, not in grid
                // order. List.Sort throws InvalidOperationException if BaseInjection has no
                // comparison.
                models.Sort();

                foreach (BaseInjection injection in models)
                {
                    refLine.AddInjection(injection);
                }

                // Clean up resources.
                DisposeElements<BaseInjection>(models);
            }

            /// <summary>
            /// This validates the rows against the RefLine and attaches the messages to the rows.
            /// It returns the total number of errors found.
            /// </summary>
            public override int ValidateEntries(RefLine refLine, List<GridEntry> entries)
            {
                Dictionary<long, GridEntry> objectIds = new Dictionary<long, GridEntry>();

                List<BaseInjection> models = new List<BaseInjection>();

                // Store the ObjectId that will be used for the entry.
                foreach (GridEntry entry in entries)
                {
                    // Old messages and conflict marks are cleared first, so a row that is now
                    // valid shows no stale error.
                    entry.ClearErrorMessages();
                    BaseInjection model = ((InjectionEntry)entry).MakeModelObject();
                    models.Add(model);
                    // Dictionary.Add throws ArgumentException if two model objects report the same
                    // object id.
                    objectIds.Add(model.GetObjectId(), entry);
                }

                // The validator sees every row at once, so it can report errors between rows as
                // well as within one row.
                List<RockSupportValidationError> errors = RockSupportValidator.ValidateInjections(refLine, models);

                // Gather validation error messages.
                int numFoundErrors = ApplyValidationErrors(objectIds, errors);

                // Clean up resources.
                DisposeElements(models);

                return numFoundErrors;
            }
        }
    }
}
