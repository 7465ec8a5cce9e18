namespace Cyvovo.Novapoint.Core
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// A strongly-typed resource class, for looking up the model's error messages (ErrorMessages.resx).
    /// </summary>
    internal class ErrorMessages
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal ErrorMessages()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("Cyvovo.Novapoint.Core.ErrorMessages", typeof(ErrorMessages).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all resource lookups using this class.
        /// </summary>
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Invalid feature id.
        /// </summary>
        internal static string ERROR_INVALID_FEATURE_ID
        {
            get
            {
                return ResourceManager.GetString("ERROR_INVALID_FEATURE_ID", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Invalid feature type id.
        /// </summary>
        internal static string ERROR_INVALID_FEATURE_TYPE_ID
        {
            get
            {
                return ResourceManager.GetString("ERROR_INVALID_FEATURE_TYPE_ID", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The model reference is missing.
        /// </summary>
        internal static string ERROR_MODEL_REFERENCE_MISSING
        {
            get
            {
                return ResourceManager.GetString("ERROR_MODEL_REFERENCE_MISSING", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The model version {0} is newer than this program supports ({1}).
        /// </summary>
        internal static string ERROR_MODEL_VERSION_TOO_NEW
        {
            get
            {
                return ResourceManager.GetString("ERROR_MODEL_VERSION_TOO_NEW", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Type registry {0} was not found.
        /// </summary>
        internal static string ERROR_TYPEREGISTRY_NOT_FOUND_ID
        {
            get
            {
                return ResourceManager.GetString("ERROR_TYPEREGISTRY_NOT_FOUND_ID", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Autosave of the model failed.
        /// </summary>
        internal static string EXCEPTION_AUTOSAVE
        {
            get
            {
                return ResourceManager.GetString("EXCEPTION_AUTOSAVE", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Invalid query type.
        /// </summary>
        internal static string EXCEPTION_INVALID_QUERY_TYPE
        {
            get
            {
                return ResourceManager.GetString("EXCEPTION_INVALID_QUERY_TYPE", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Autosave of the model failed: the file could not be written.
        /// </summary>
        internal static string EXCEPTION_IOEXCEPTION_AUTOSAVE
        {
            get
            {
                return ResourceManager.GetString("EXCEPTION_IOEXCEPTION_AUTOSAVE", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The model {0} can not be saved: its database has reached the largest size (8 GB).
        /// </summary>
        internal static string EXCEPTION_QUADRIMODEL_8GB
        {
            get
            {
                return ResourceManager.GetString("EXCEPTION_QUADRIMODEL_8GB", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The model has been upgraded.
        /// </summary>
        internal static string EXCEPTION_UPGRADEDMODEL_INFO
        {
            get
            {
                return ResourceManager.GetString("EXCEPTION_UPGRADEDMODEL_INFO", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The model could not be loaded.
        /// </summary>
        internal static string ModelLoadFailed
        {
            get
            {
                return ResourceManager.GetString("ModelLoadFailed", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Model upgrade.
        /// </summary>
        internal static string ModelUpgrade
        {
            get
            {
                return ResourceManager.GetString("ModelUpgrade", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The model upgrade failed.
        /// </summary>
        internal static string ModelUpgradeFailed
        {
            get
            {
                return ResourceManager.GetString("ModelUpgradeFailed", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to A task attachment is missing: {0}.
        /// </summary>
        internal static string TaskAttachmentMissing
        {
            get
            {
                return ResourceManager.GetString("TaskAttachmentMissing", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The modified conversion file {0} was not upgraded.
        /// </summary>
        internal static string WARNING_MODIFIED_CONVERSION_FILE_NOT_UPGRADED
        {
            get
            {
                return ResourceManager.GetString("WARNING_MODIFIED_CONVERSION_FILE_NOT_UPGRADED", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The new feature is not in the result of the query.
        /// </summary>
        internal static string WARNING_NEW_FEATURE_NOT_IN_RESULTQUERY
        {
            get
            {
                return ResourceManager.GetString("WARNING_NEW_FEATURE_NOT_IN_RESULTQUERY", resourceCulture);
            }
        }
    }
}
