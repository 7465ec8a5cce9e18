#nullable disable annotations

using System;
using System.IO;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriProject: a model's project made, opened and saved on the engine's project database (the
    /// model's GDD file), with the type registry it was made with.
    /// </summary>
    public unsafe partial class QuadriProject
    {
        #region Constructors

        private QuadriProject(QuadriModel quadriModel, nvdb.Project* project, IQuadriProjectConfiguration configuration)
            : base(quadriModel, project)
        {
            m_ProjectNum = m_NextProjectNum++;
            m_Configuration = configuration;
        }

        #endregion

        /// <summary>
        /// The number of the project among those opened in this run of the program: the key of what is kept for
        /// each opened project.
        /// </summary>
        public int SessionId
        {
            get { return m_ProjectNum; }
        }

        #region Statics

        /// <summary>
        /// Makes the project <paramref name="projectName"/> (the model file name without extension) with the type
        /// registry <paramref name="projectArgs"/> names; its database file is written when the project is saved.
        /// </summary>
        public static QuadriProject CreatePersistent(string projectName, QuadriProjectCreateArgs projectArgs, QuadriModel quadriModel, TypeRegistryNeededDelegate provideTypeRegistryCallback)
        {
            nvdb.ProjectData data = CreateProjectData(projectName, projectArgs, provideTypeRegistryCallback);
            data.FileName = projectName + QuadriModel.GddFileExtension;

            // The model keeps only the name of a stand-alone type registry file, so the file goes beside the model.
            string typeRegistryFileName = projectArgs.TypeRegistryFileName;
            if (!string.IsNullOrEmpty(typeRegistryFileName))
            {
                string besideModel = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(data.FileName)), Path.GetFileName(typeRegistryFileName));
                if (!string.Equals(Path.GetFullPath(typeRegistryFileName), besideModel, StringComparison.OrdinalIgnoreCase))
                {
                    File.Copy(typeRegistryFileName, besideModel, true);
                }
            }

            m_Log.InfoFormat("Project created '{0}' [type registry {1}]", projectName, data.TypeRegistry.Id);
            return new QuadriProject(quadriModel, nvdb.NativeStore.Allocate<nvdb.Project>(data), projectArgs);
        }

        /// <summary>
        /// Makes a project that lives in memory only.
        /// </summary>
        public static QuadriProject CreateNonPersistent(string projectName, QuadriProjectCreateArgs projectArgs, QuadriModel quadriModel)
        {
            nvdb.ProjectData data = CreateProjectData(projectName, projectArgs, null);
            return new QuadriProject(quadriModel, nvdb.NativeStore.Allocate<nvdb.Project>(data), projectArgs);
        }

        /// <summary>
        /// Opens the project <paramref name="projectName"/> from its database file, with the stand-alone type registry
        /// file when there is one, or else the installed type registry the database was made with.
        /// </summary>
        public static QuadriProject OpenPersistent(
            string projectName,
            QuadriModel quadriModel,
            bool purgeBeforeLoad,
            TypeRegistryNeededDelegate provideTypeRegistryCallback,
            string typeRegistryFileName,
            IQuadriProjectConfiguration configuration)
        {
            string gddFileName = projectName + QuadriModel.GddFileExtension;
            if (!File.Exists(gddFileName))
            {
                throw new FileNotFoundException(string.Format("File '{0}' doesn't exist", gddFileName), gddFileName);
            }

            nvdb.TypeRegistryData typeRegistry;
            if (UseStandAloneTypeRegistry(quadriModel, typeRegistryFileName))
            {
                typeRegistry = nvdb.TypeRegistryData.Load(null != quadriModel
                    ? Path.Combine(Path.GetDirectoryName(quadriModel.FileName), quadriModel.Information.FeatureCatalogueFileName)
                    : typeRegistryFileName);
            }
            else
            {
                EnsureTypeRegistry(projectName, provideTypeRegistryCallback);
                int typeRegistryId = 0;
                string producer = null, owner = null;
                GetTypeRegistryInfo(projectName, ref typeRegistryId, ref producer, ref owner);
                typeRegistry = nvdb.TypeRegistry.Find(typeRegistryId, producer, owner);
            }

            nvdb.ProjectData data = nvdb.ProjectData.Load(gddFileName, typeRegistry);
            m_Log.InfoFormat("Project opened '{0}' [{1} features]", projectName, data.Features.Count);
            return new QuadriProject(quadriModel, nvdb.NativeStore.Allocate<nvdb.Project>(data), configuration);
        }

        public static QuadriProject OpenReadPersistent(
            string projectName,
            QuadriModel quadriModel,
            TypeRegistryNeededDelegate provideTypeRegistryCallback,
            string typeRegistryFileName)
        {
            return OpenPersistent(projectName, quadriModel, false, provideTypeRegistryCallback, typeRegistryFileName, null);
        }

        /// <summary>
        /// Opens the project for reading only: it is never purged, and saving it is refused.
        /// </summary>
        public static QuadriProject OpenAsReadOnlyPersistent(
            string projectName,
            QuadriModel quadriModel,
            TypeRegistryNeededDelegate provideTypeRegistryCallback,
            string typeRegistryFileName,
            IQuadriProjectConfiguration configuration)
        {
            QuadriProject project = OpenPersistent(projectName, quadriModel, false, provideTypeRegistryCallback, typeRegistryFileName, configuration);
            project.m_IsReadOnly = true;
            return project;
        }

        /// <summary>
        /// False when the project was opened for reading only.
        /// </summary>
        public bool IsWriteable()
        {
            return !m_IsReadOnly;
        }

        /// <summary>
        /// True when the type registry of <paramref name="typeRegistryId"/>, producer and owner is installed.
        /// </summary>
        public static bool IsTypeRegistryInstalled(int typeRegistryId, string producer, string owner)
        {
            return null != nvdb.TypeRegistry.Find(typeRegistryId, producer, owner);
        }

        /// <summary>
        /// The type registry id, producer and owner the database of <paramref name="projectName"/> was made with.
        /// </summary>
        public static void GetTypeRegistryInfo(string projectName, ref int typeRegistryId, ref string producer, ref string owner)
        {
            nvdb.ProjectData.ReadTypeRegistryInfo(projectName + QuadriModel.GddFileExtension, out typeRegistryId, out producer, out owner);
        }

        /// <summary>
        /// The feature catalogue the database of <paramref name="projectName"/> was made with; null when it names
        /// none or (unless <paramref name="throwIfNotInstalled"/>) one that is not installed.
        /// </summary>
        public static FeatureCatalogueInfo GetFeatureCatalogue(string projectName, bool throwIfNotInstalled)
        {
            int typeRegistryId = 0;
            string producer = null, owner = null;
            GetTypeRegistryInfo(projectName, ref typeRegistryId, ref producer, ref owner);
            nvdb.TypeRegistryData registry = 0 == typeRegistryId ? null : nvdb.TypeRegistry.Find(typeRegistryId, producer, owner);
            if (null == registry)
            {
                if (throwIfNotInstalled)
                {
                    throw new QuadriModelException((uint)ErrorCode.UpgradeMissingTypeRegistry, string.Format(ErrorMessages.ERROR_TYPEREGISTRY_NOT_FOUND_ID, typeRegistryId));
                }
                return null;
            }
            FeatureCatalogueInfo info = new FeatureCatalogueInfo(registry.Id, registry.Name, registry.Standard, registry.Version, registry.Date, registry.Owner, registry.Producer);
            info.FileName = registry.FileName;
            return info;
        }

        /// <summary>
        /// Writes the database of <paramref name="projectName"/> again in the engine's current form, with the type
        /// registry it was made with (asked for through <paramref name="provideTypeRegistryCallback"/> when it is
        /// not installed).
        /// </summary>
        public static void UpgradeDb(string projectName, TypeRegistryNeededDelegate provideTypeRegistryCallback)
        {
            EnsureTypeRegistry(projectName, provideTypeRegistryCallback);
            int typeRegistryId = 0;
            string producer = null, owner = null;
            GetTypeRegistryInfo(projectName, ref typeRegistryId, ref producer, ref owner);
            string gddFileName = projectName + QuadriModel.GddFileExtension;
            nvdb.ProjectData.Load(gddFileName, nvdb.TypeRegistry.Find(typeRegistryId, producer, owner)).Save(gddFileName);
        }

        /// <summary>
        /// Makes the database of <paramref name="projectName"/> name the type registry <paramref name="typeRegistryId"/>
        /// of <paramref name="producer"/>.
        /// </summary>
        public static void PatchTypeRegistryId(string projectName, int typeRegistryId, string producer)
        {
            nvdb.ProjectData.WriteTypeRegistryInfo(projectName + QuadriModel.GddFileExtension, typeRegistryId, producer);
        }

        private static nvdb.ProjectData CreateProjectData(string projectName, QuadriProjectCreateArgs projectArgs, TypeRegistryNeededDelegate provideTypeRegistryCallback)
        {
            if (null == projectArgs)
            {
                throw new ArgumentNullException("projectArgs");
            }

            nvdb.TypeRegistryData typeRegistry;
            if (!string.IsNullOrEmpty(projectArgs.TypeRegistryFileName) && File.Exists(projectArgs.TypeRegistryFileName))
            {
                typeRegistry = nvdb.TypeRegistryData.Load(projectArgs.TypeRegistryFileName);
            }
            else
            {
                EnsureTypeRegistry(projectName, projectArgs.TypeRegistryId, projectArgs.Producer, projectArgs.Owner, provideTypeRegistryCallback);
                typeRegistry = nvdb.TypeRegistry.Find(projectArgs.TypeRegistryId, projectArgs.Producer, projectArgs.Owner);
            }

            nvdb.ProjectData data = new nvdb.ProjectData();
            data.Name = Path.GetFileName(projectName);
            data.TypeRegistry = typeRegistry;
            data.UnitSystem = (int)projectArgs.ModelUnitSystem;
            if (null != projectArgs.CRS)
            {
                data.ProjectedCrsId = projectArgs.CRS.ProjectedCrsId;
                data.VerticalCrsId = projectArgs.CRS.VerticalCrsId;
                data.CompoundCrsId = projectArgs.CRS.CompoundCrsId;
                data.CrsLibrary = projectArgs.CRS.Library;
            }
            return data;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the project's database to its file.
        /// </summary>
        public void Save()
        {
            EnsureNotDisposed();
            nvdb.ProjectData data = NativeData;
            if (m_IsReadOnly || string.IsNullOrEmpty(data.FileName))
            {
                throw new InvalidOperationException(string.Format("The project '{0}' can not be saved", data.Name));
            }

            try
            {
                data.Save(data.FileName);
            }
            catch (IOException ex)
            {
                throw new QuadriModelException((uint)ErrorCode.ErrorWhenSavingProject, ex.Message, ex);
            }
        }

        /// <summary>
        /// Stops change notifications of the project (until EnableNotifications).
        /// </summary>
        public void DisableNotifications()
        {
            SuspendNotifications();
        }

        /// <summary>
        /// Lets change notifications of the project through again.
        /// </summary>
        public void EnableNotifications()
        {
            ResumeNotifications();
        }

        /// <summary>
        /// Binds the sub-models of the project to <paramref name="quadriModel"/>. The engine's databases hold no
        /// sub-models, so there are none to bind.
        /// </summary>
        public void LoadSubModels(QuadriModel quadriModel)
        {
            EnsureNotDisposed();
            foreach (QuadriSubModel subModel in SubModelManager.GetAllSubModels())
            {
                subModel.SetModel(quadriModel);
            }
        }

        #endregion

        #region Data members

        private readonly IQuadriProjectConfiguration m_Configuration;
        private bool m_IsReadOnly;

        #endregion
    }
}
