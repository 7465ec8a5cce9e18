using System;
using System.IO;
using System.Xml;
using Cyvovo.Core;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using log4net;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core {
    /// <summary>
    /// Provides implementations of Model.IModelFactory for QuadriModel
    /// </summary>
    public partial class QuadriModelFactory : IModelFactory {

        /// <summary>
        /// Constructor for QuadriModelFactory
        /// </summary>
        public QuadriModelFactory() {
        }

        /// <summary>
        /// Gets the implementation type of the model.
        /// </summary>
        public virtual System.Type ModelType {
            get {
                return typeof(QuadriModel);
            }
        }

        /// <summary>
        /// Creates a new <see cref="IModel"/>
        /// </summary>
        /// <param name="element">Element containing detailed informatino</param>
        /// <param name="basePath">Path of basefolder</param>
        /// <returns>The newly created model</returns>
        public virtual IModel CreateModel(XmlElement element, string basePath) {
            if (element == null) {
                throw new ArgumentNullException("element");
            }

            System.Guid oldGuid = default(System.Guid);

            // GetAttribute returns an empty string, not null, for a missing attribute, so the
            // fallback below fires for both cases.
            var modelId = element.GetAttribute("modelid");

            if (string.IsNullOrEmpty(modelId)) {
                modelId = element.GetAttribute("guid");
                oldGuid = Guid.Empty;
            }

            // TryParse overwrites oldGuid and leaves Guid.Empty on failure. A missing or malformed
            // id only logs a warning.
            if (!System.Guid.TryParse(modelId, out oldGuid)) {
                m_Log.WarnFormat("Missing or invalid 'modelid' attribute in the Binder XML ({0})", modelId);
            }

            // A missing filename attribute gives an empty string, and Path.Combine then returns
            // basePath itself. An absolute filename replaces basePath; a null basePath throws
            // ArgumentNullException.
            var newModel = QuadriModel.CreateFromExisting(Path.Combine(basePath, element.GetAttribute("filename")));

            // A mismatch is only logged and the opened model is still returned. When no id could
            // be parsed, the check is skipped.
            if (newModel.Information.ModelId != oldGuid && oldGuid != System.Guid.Empty) {
                var newGuid = newModel.Information.ModelId;

                // "B" formats the GUID with braces, for example
                // {00000000-0000-0000-0000-000000000000}.
                m_Log.WarnFormat("The model-ID in the Binder file doesn't match the model-ID of the QuadriModel file {0}. ({1} vs {2})", newModel.Name, modelId, newGuid.ToString("B"));
            }

            return newModel;
        }

        /// <summary>
        /// Creates a new <see cref="IModel"/>.
        /// </summary>
        /// <param name="args">
        ///     Quadri specific Model creation settings
        /// </param>
        /// <returns>The newly created IModel.</returns>
        /// <exception cref="ArgumentException">
        ///     When <paramref name="args"/> is
        ///     not the correct type(s) or configuration.
        /// </exception>
        public virtual IModel CreateModel(IModelArgs args) {
            QuadriModel quadrimodel = null;
            QuadriCreateModelArgs createModelArgs = args as QuadriCreateModelArgs;
            if (null != createModelArgs) {
                switch (createModelArgs.Method) {
                    case QuadriCreateModelArgs.CreationMethod.NewServer:
                    case QuadriCreateModelArgs.CreationMethod.NewLocal:
                    case QuadriCreateModelArgs.CreationMethod.NewReference:
                        // The initial value is always overwritten by the inner switch.
                        var modelCategory = QuadriModelCategory.Server;
                        switch (createModelArgs.Method) {
                            case QuadriCreateModelArgs.CreationMethod.NewServer:
                                modelCategory = QuadriModelCategory.Server;
                                break;
                            case QuadriCreateModelArgs.CreationMethod.NewReference:
                                modelCategory = QuadriModelCategory.Reference;
                                break;
                            // Reached only for NewLocal, which makes a local model.
                            default:
                                modelCategory = QuadriModelCategory.Local;
                                break;
                        }

                        quadrimodel = QuadriModel.CreateNew(createModelArgs.ModelFileName, createModelArgs.ProjectArgs, modelCategory);
                        // Area of interest is set only for newly created models, not for those
                        // opened from existing files.
                        quadrimodel.Information.AreaOfInterest = createModelArgs.AreaOfInterest;
                        break;
                    case QuadriCreateModelArgs.CreationMethod.FromExisting:
                        quadrimodel = QuadriModel.CreateFromExisting(createModelArgs.ModelFileName);
                        break;
                    case QuadriCreateModelArgs.CreationMethod.FromExistingGDD:
                        quadrimodel = QuadriModel.CreateFromExistingGDD(createModelArgs.ModelFileName);
                        break;
                }

                // A Method value not listed above returns null.
                return quadrimodel;
            }
            // Checked only after the creation args cast fails, so a type matching both would take
            // the first branch.
            QuadriCreateTemporaryModelArgs temporaryModelArgs = args as QuadriCreateTemporaryModelArgs;
            if (null != temporaryModelArgs) {
                return QuadriModel.CreateTemporary(temporaryModelArgs.ModelName, temporaryModelArgs.ProjectArgs);
            }

            // Null args also end here.
            throw new ArgumentException("'args' is not a QuadriCreateModelArgs or a QuadriCreateTemporaryModelArgs object");
        }

        /// <summary>
        /// Returns a <see cref="IConnection"/> object of the correct type.
        /// </summary>
        /// <param name="connectionType">Decides what type of connection to be made.</param>
        /// <returns>A <see cref="IConnection"/> object.</returns>
        public virtual IConnection CreateConnection(ConnectionTypes connectionType) {
            QuadriFileConnection quadriFileConnection = null;
            // Only ConnectionTypes.File yields a connection; every other value returns null.
            switch (connectionType) {
                case ConnectionTypes.File:
                    quadriFileConnection = new QuadriFileConnection();
                    break;
            }

            return quadriFileConnection;
        }

        /// <summary>
        /// Initializes the Quadri model framework (all teh nLib internal magic :-) 
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="producer">The producer.</param>
        /// <param name="currentTypeRegistryId">The current type registry id.</param>
        /// <param name="language">The language.</param>
        /// <param name="isVersionChanged">if set to <c>true</c> [is version changed].</param>
        public static void InitNVDB(string owner, string producer, int currentTypeRegistryId, string language, bool isVersionChanged) {
            // Forwards to the six-parameter overload with string.Empty as the argument before
            // isVersionChanged.
            InitNVDB(owner, producer, currentTypeRegistryId, language, string.Empty, isVersionChanged);
        }

        /// <summary>
        /// The logger
        /// </summary>
        protected static ILog m_Log = LogManager.GetLogger(typeof(QuadriModelFactory));
    }
}
