using System;
using System.Collections.Generic;

using structure;
using PriveLiaClassLibrary.Properties;

namespace PriveLiaClassLibrary
{
    namespace RockSupport
    {
        /// <summary>
        /// Abstract superclass, subclasses take care of specific grid types.
        /// </summary>
        public abstract class GridEntryMaker
        {
            /// <summary>
            /// Returns descriptive error string for the given error code.
            /// </summary>
            protected static String ErrorMessageFromErrorCode(ErrorCodeType errorCode)
            {
                // Any code not listed here falls back to the unknown-error text rather than
                // throwing.
                switch (errorCode)
                {
                    case ErrorCodeType.ChainageOutOfRangeError:
                        return Resources.RockSupportError_ChainageIsOutOfRange;
                    case ErrorCodeType.DCMWarningChainageOutOfDCMRange:
                        return Resources.RockSupportError_ChainageIsOutOfDCMRange;
                    case ErrorCodeType.ErrorMinValue:
                        return Resources.RockSupportError_ValueIsTooSmall;
                    case ErrorCodeType.ErrorMaxValue:
                        return Resources.RockSupportError_ValueIsTooBig;
                    case ErrorCodeType.ErrorUndefinedValue:
                        return Resources.RockSupportError_ValueIsUndefined;
                    case ErrorCodeType.ErrorOverlap:
                        return Resources.RockSupportError_OverlappingChainage;
                    case ErrorCodeType.ErrorIdentical:
                        return Resources.RockSupportError_IdenticalElements;
                    case ErrorCodeType.ErrorSectorBoundaryReversed:
                        return Resources.RockSupportError_ReversedSectorBoundaries;
                    case ErrorCodeType.ErrorProcessCodeRedefinition:
                        return Resources.RockSupportError_ProcessCodeRedefinition;
                    case ErrorCodeType.ErrorProcessDataDuplication:
                        return Resources.RockSupportError_ProcessDataDuplication;
					case(ErrorCodeType.ErrorAreaIsZero):
						return Resources.RockSupportError_AreaIsZero;
					case(ErrorCodeType.ErrorFromChainageIsGreaterThanToChainage):
						return Resources.RockSupportError_FromChainageIsGreaterThanToChainage;
                    case (ErrorCodeType.ErrorStartDateTimeIsGreaterThanEndDateTime):
                        return Resources.RockSupportError_StartDateTimeIsGreaterThanEndDateTime;
                    case (ErrorCodeType.ErrorDepthIsOutOfRange):
                        return Resources.RockSupportError_DrillHoleDepthIsOutOfRange;


                    default:
                        return Resources.RockSupportError_UnknownError;
                }
            }

            /// <summary>
            /// Applies error messages from validation to the grid entries.
            /// </summary>
            /// <param name="objectIds">A map from object ID (in the server database) to an entry in the grid.</param>
            /// <param name="errors">Validation errors returned from StructureAPI.</param>
            /// <returns>Number of errors.</returns>
            protected static int ApplyValidationErrors(Dictionary<long, GridEntry> objectIds, List<RockSupportValidationError> errors)
            {
                // Errors are applied in the order the validator returns them.
                foreach (RockSupportValidationError valError in errors)
                {
                    // Find the grid entry.
                    GridEntry entry = objectIds[valError.ObjectId];

                    // Construct error message.
                    String errorMessage = ErrorMessageFromErrorCode(valError.ErrorCode);
                    // The extra info is appended directly with no separator, and a null adds
                    // nothing.
                    errorMessage += valError.AdditionalInfo;
                    // Each property shows one message. A later error on the same property
                    // overwrites an earlier one.
                    entry.SetErrorMessageForProperty(valError.PropertyName, errorMessage);
                    // Indicate the process code for which the error was detected.
                    // i.e. for which redefinition or double use.
                    if (valError.ErrorCode == ErrorCodeType.ErrorProcessDataDuplication
                        || valError.ErrorCode == ErrorCodeType.ErrorProcessCodeRedefinition)
                    {
                        // For these two codes, the property name is also recorded as the
                        // conflicting process code.
                        entry.AddProcessCodeWithConflicts(valError.PropertyName);
                    }
                }

                // Return the number of errors.
                return errors.Count;
            }
            /// <summary>
            /// Creates an empty entry for the grid.
            /// </summary>
            /// <returns>The newly created entry.</returns>
            public abstract GridEntry MakeEntry();
            /// <summary>
            /// Create a grid entry, based on the template object.
            /// </summary>
            /// <param name="template">An object with type matching the implementing subclass.</param>
            /// <returns>The newly created entry.</returns>
            public abstract GridEntry MakeEntry(GridEntry template);
            /// <summary>
            /// Creates a list of grid entries based on objects from the database.
            /// </summary>
            /// <param name="rl">The RefLine from which to retrive the entries.</param>
            /// <returns>The list of grid entries.</returns>
            public abstract List<GridEntry> ReadEntries(RefLine rl);
            /// <summary>
            /// Saves the current values in a list of grid entries to the database.
            /// </summary>
            /// <param name="rl">The RefLine to which to save the values.</param>
            /// <param name="entries">The grid entries whose values should be saved.</param>
            public abstract void SaveEntries(RefLine rl, List<GridEntry> entries);
            /// <summary>
            /// Validates a list of grid entries. Updates any entries containing errors
            /// to display the appropriate error messages.
            /// </summary>
            /// <param name="rl">The RefLine used for the validation.</param>
            /// <param name="entries">The grid entries to preform validation on.</param>
            /// <returns>Number of errors.</returns>
            public abstract int ValidateEntries(RefLine rl, List<GridEntry> entries);

            /// <summary>
            /// Helper function for cleaning up disposable objects.
            /// </summary>
            /// <param name="elements">List with Icollection of IDisposable elements.</param>
            protected static void DisposeElements<T>(List<T> elements) where T : IDisposable
            {
                // Every element is disposed. A null element throws NullReferenceException and
                // stops the loop.
                elements.ForEach(delegate(T element) { element.Dispose(); });
            }
        }
    }
}
